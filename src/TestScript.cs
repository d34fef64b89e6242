/*
 * Builds and maintains an endless chain of road pieces. Start builds n_allRoads pieces, and each
 * addRoad call picks a prefab, places it 2 × roadLength beyond the previous piece with a sideways
 * shift, and turns on one coin child and one mine child. TouchMovement's Update calls addRoad3
 * when the ball nears the last piece and deactivateFirstRoadZ once the ball is well past the
 * first. ShopUI's BackButton calls ClearRoads to start over. visibleRoads and indexes are indexed
 * by road number and must stay in step with n_allRoads.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestScript : MonoBehaviour
{

    public GameController _gm;
    public static TestScript _testScript { get; set; }

    /// <summary>
    /// Reads at n_allRoads - 1, which relies on n_allRoads equalling visibleRoads.Count. road and
    /// addRoad3 keep the two equal.
    /// </summary>
    public Vector3 lastRoadPos()
    {
        return visibleRoads[n_allRoads - 1].transform.position;
    }
    public float lastRoadZ()
    {
        return visibleRoads[n_allRoads - 1].transform.position.z;
    }
    private int firstRIdx;
    public GameObject parentOfPlayers;
    public float roadLength = 26.45f;
    public List<float> z_offsets = new List<float>();

    public List<GameObject> roadParts = new List<GameObject>();
    public float maxNumberOfModels = 12f;

    public int n_allRoads;
    public List<GameObject> visibleRoads = new List<GameObject>();
    public List<float> roadPositionsX = new List<float>();
    public List<float> roadPositionsZ = new List<float>();
    public List<int> roadIndices = new List<int>();
    public int indexOfFirstRoad;
    public float[] offsets = new float[12];


    public void Start()
    {
        road(n_allRoads);
        firstRIdx = 0;
        CoinGeneratorNew();
        MineGeneratorNew();
    }
    private void Update()
    {
        MineSpeedActivator();
    }
    public float firstRoadZ()
    {
        return visibleRoads[firstRIdx].transform.position.z;
    }
    /// <summary>
    /// firstRIdx marks the first piece not yet hidden. Pieces are only deactivated, never removed,
    /// so later indices stay valid. Asking for more pieces than remain throws.
    /// </summary>
    public void deactivateFirstRoadZ(int num)
    {
        for (int i = 0; i < num; i++) {
            visibleRoads[firstRIdx++].SetActive(false);
        }
    }
    /// <summary>
    /// Destroys pieces 0 to n_allRoads - 1, then rebuilds the same number, so the new chain is as
    /// long as the old one had grown. indexes is emptied so that addRoad's look-back reads the new
    /// chain.
    /// </summary>
    public void ClearRoads() {

        for (int i = 0; i < n_allRoads; i++) {
            Destroy(visibleRoads[i]);
            indexes.Clear();
        }
        visibleRoads = new List<GameObject>();
        road(n_allRoads);
        firstRIdx = 0;
    }
    public void road(int lim)
    {
        for (int i = 0; i < lim; i++)
        {
            addRoad(i);
        }
    }
    /// <summary>
    /// The three new pieces are numbered n_allRoads to n_allRoads + 2 before the count rises,
    /// matching the slots their Add calls fill.
    /// </summary>
    public void addRoad3() {
        for (int i = n_allRoads; i < n_allRoads+3; i++) {
            addRoad(i);
        }
        n_allRoads+=3;

    }

    public List<int> indexes = new List<int>();
    /// <summary>
    /// Must be called with i equal to visibleRoads.Count, because it appends and then reads
    /// visibleRoads[i]. indexes must already hold an entry for every earlier road.
    /// </summary>
    public void addRoad(int i)
    {
        int idx = UnityEngine.Random.Range(0, 10);
        if (i == 0)
        {
            // The first piece uses prefab 0 or 1. TouchMovement.Start reads indexOfFirstRoad to
            // choose the ball's start spot.
            indexOfFirstRoad = UnityEngine.Random.Range(0, 2);
            if (indexOfFirstRoad == 0)
            {
                idx = 0;
            }
            else if (indexOfFirstRoad == 1) {
                idx = 1;
            }
            else if (indexOfFirstRoad == 2)
            {
                idx = 2;
            }
        }
        else if (idx == indexes[i - 1])
        {
            // If the pick (0 to 9) repeats the previous prefab, it is rolled again over 0 to 12
            // and clamped, so 10, 11 and 12 all give prefab 10.
            idx = UnityEngine.Random.Range(0, 13);
            if (idx >= 10) {
                idx = 10;
            }
        }

        // After a piece at x of 2 or more, only prefabs 2 to 9 may follow; after x of -2 or less,
        // only 0 to 6. These overrides run after the repeat check and can bring a repeat back.
        if (i > 0 && (visibleRoads[i - 1].transform.localPosition.x >= +2))
        {
            idx = UnityEngine.Random.Range(2, 10); // 2 ----> 9
        }
        if (i > 0 && (visibleRoads[i - 1].transform.localPosition.x <= -2)) {
            idx = UnityEngine.Random.Range(0, 7); //0 ---> 6
        }

        visibleRoads.Add(Instantiate(roadParts[idx], new Vector3(0, 0, 0), Quaternion.identity));



        visibleRoads[i].transform.SetParent(transform);
        visibleRoads[i].SetActive(true);

        
        if (i == 0)
        {

                //if power star, we have an offset
                if (idx == 2)//idx 2 is star
                {
                    visibleRoads[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f + 5f);
                }
                else
                {
                    visibleRoads[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                }
            
        }
        else
        {
            // The new x is the previous x, plus offsets for the previous prefab, plus 3 for prefab
            // 0 or 2 for prefab 1. z always advances 52.9, because zOffset stays 0. Example:
            // previous piece at x 1, z 52.9, with offsets entry 0.5 and new prefab 1, gives x 3.5,
            // z 105.8.
            float offset = offsets[indexes[i - 1]];
            float horizontalOffset = 0f;
            float zOffset = 0f;
            if(indexes[i-1]>= 4)
            {
                zOffset = -0.0f;
            }
            if(indexes[i-1] == 10) {
                zOffset = -0.0f;
            }
            if (idx == 0)
            {
                horizontalOffset = 3.0f;
            }
            else if (idx == 8)
            {
                horizontalOffset = 0.0f;
            }
            else if (idx == 1)
            {
                horizontalOffset = 2.0f;
            }
            else
            {
                horizontalOffset = 0f;
            }



            if (idx == 10)
            {
                visibleRoads[i].transform.localPosition = new Vector3(visibleRoads[i - 1].transform.localPosition.x + offset + horizontalOffset, 0.0f,
                                                                  visibleRoads[i - 1].transform.localPosition.z + (roadLength * 2) + zOffset);
            }
            else { 
                visibleRoads[i].transform.localPosition = new Vector3(visibleRoads[i - 1].transform.localPosition.x + offset + horizontalOffset, 0.0f,
                                                                  visibleRoads[i - 1].transform.localPosition.z + (roadLength * 2) + zOffset);
            }
        }
            visibleRoads[i].transform.localEulerAngles = new Vector3(0.0f, 0, 0);

            roadPositionsX.Add(visibleRoads[i].transform.localPosition.x);
            roadPositionsZ.Add(visibleRoads[i].transform.localPosition.z);
            roadIndices.Add(idx);
            indexes.Add(idx);

        // Child 1 or 2 and child 4 or 5 are switched on, so each prefab needs at least six
        // children.
        int coin_n = Random.Range(1, 3);
        visibleRoads[i].transform.GetChild(coin_n).gameObject.SetActive(true);
        int mine_n = Random.Range(4, 6);
        visibleRoads[i].transform.GetChild(mine_n).gameObject.SetActive(true);
        }
    public GameObject coin;
    public GameObject parentOfcoins;
    public List<GameObject> allCoins = new List<GameObject>();
    public GameObject mine;
    public GameObject parentOfMines;
    public List<GameObject> allMines = new List<GameObject>();
    public List<float> minesOriginalPosX = new List<float>();

    public void CoinGeneratorNew() {
    }
    public void MineGeneratorNew() {
    }
    public void MineGeneratorNew2()
    {
    }

    public void MineGeneratorNewest()
    {
    }
    public void MinesReset()
    {
    }
    public void MineSpeedActivator() {
    }
    private int MineActivatorTime;
    private float dummyTime;
}
