/*
 * Themes the background sprite and the road, line and edge materials from nine matching palette
 * entries, with one index choosing all four at once. Start fills the three color lists and applies
 * a random theme. Update shows the home sprite while GameController.isMainMenu is set, and
 * otherwise launches ChangeTheColor every frame. That coroutine first applies a random theme
 * without fading. After that, about every ten seconds it steps to the next index, swaps the
 * sprite, fades the sprite's alpha in and blends the materials over from the previous index. The
 * fields time, i and isFirst carry this cycle from one launch to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    

    public Sprite BG_home;
    public Material roadMaterial;
    public Material roadLineMaterial;
    public Material roadEdgeMaterial;
    /// <summary>
    /// Read at indices 0 to 8 alongside the color lists, so it must hold at least nine sprites.
    /// </summary>
    public List<Sprite> BG_sprites = new List<Sprite>();
    public List<Color32> RoadColors = new List<Color32>();
    public List<Color32> roadLines = new List<Color32>();
    public List<Color32> roadEdges = new List<Color32>();
    /// <summary>
    /// Time.time of the last timed switch; it starts at 0, so the first switch comes once the game
    /// has run for ten seconds.
    /// </summary>
    private float time;
    /// <summary>
    /// Keeps growing with each switch; only i % 9 is used as an index.
    /// </summary>
    private int i = 1;
    private int rands;
    private int randPrev;
    /// <summary>
    /// Cleared by the first ChangeTheColor run and never set again, so a later return from the main
    /// menu keeps cycling instead of drawing a new random theme.
    /// </summary>
    private bool isFirst = true;
    
    // Start is called before the first frame update
    void Start(){
        
        // All three lists are filled in the same order, so one index gives a matching road, line
        // and edge color.
        RoadColors.Add(new Color32(196, 232, 230, 255));
        RoadColors.Add(new Color32(71, 88, 211, 255));
        RoadColors.Add(new Color32(247, 157, 153, 255));
        RoadColors.Add(new Color32(147, 154, 144, 255));
        RoadColors.Add(new Color32(253, 255, 193, 255));
        RoadColors.Add(new Color32(180, 249, 173, 255));
        RoadColors.Add(new Color32(210, 236, 118, 255));
        RoadColors.Add(new Color32(222, 158, 180, 255));
        RoadColors.Add(new Color32(234, 106, 96, 255));

        roadLines.Add(new Color32(255, 134, 143, 255));
        roadLines.Add(new Color32(64, 156, 200, 255));
        roadLines.Add(new Color32(96, 127, 96, 255));
        roadLines.Add(new Color32(226, 37, 51, 255));
        roadLines.Add(new Color32(76, 76, 137, 255));
        roadLines.Add(new Color32(255, 154, 19, 255));
        roadLines.Add(new Color32(65, 234, 178, 255));
        roadLines.Add(new Color32(53, 49, 77, 255));
        roadLines.Add(new Color32(49, 103, 127, 255));

        roadEdges.Add(new Color32(163, 176, 255, 255));
        roadEdges.Add(new Color32(42, 56, 156, 255));
        roadEdges.Add(new Color32(137, 76, 83, 255));
        roadEdges.Add(new Color32(84, 87, 90, 255));
        roadEdges.Add(new Color32(255, 241, 86, 255));
        roadEdges.Add(new Color32(145, 186, 106, 255));
        roadEdges.Add(new Color32(159, 191, 68, 255));
        roadEdges.Add(new Color32(158, 88, 111, 255));
        roadEdges.Add(new Color32(172, 62, 47, 255));
        
        

        // Random.Range with ints excludes the upper bound, giving 0 to 8 for the nine entries.
        int randNum = Random.Range(0, 9);
        this.gameObject.GetComponent<SpriteRenderer>().sprite = BG_sprites[randNum];
        roadMaterial.color = RoadColors[randNum];
        roadLineMaterial.color = roadLines[randNum];
        roadEdgeMaterial.color = roadEdges[randNum];
    }

    // Update is called once per frame
    void Update(){
        if (GameController.isMainMenu) {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = BG_home;
        }
        else
        {
            // A new coroutine starts on every play frame and most end at once on the ten-second
            // check. Because time is reset before the first yield, only one run per interval
            // reaches the fade.
            StartCoroutine(ChangeTheColor());
        }
    }


    IEnumerator ChangeTheColor()
    {
        //if it is the first time then appear the color with-out fading
        if (isFirst)
        {
            rands = Random.Range(0, 9);
            // Seeding i with the drawn theme makes the timed cycle continue from it: for example,
            // 4 is followed by 5.
            i = rands;
            this.gameObject.GetComponent<SpriteRenderer>().sprite = BG_sprites[rands];
            roadMaterial.color = RoadColors[rands];
            roadLineMaterial.color = roadLines[rands];
            roadEdgeMaterial.color = roadEdges[rands];
            isFirst = false;
        }
        else
        {
            if (Time.time - time >= 10.0f)
            {
                time = Time.time;
                rands = Random.Range(0, 9);


                // The next theme follows i through the palette, so the random value drawn just
                // above is overwritten. i starts at the theme the first play frame showed.
                i = i + 1;
                rands = (i % 9);

                // randPrev is the theme one step before, wrapping from 0 back to 8: the one the road
                // shows now.
                if (rands == 0)
                {
                    randPrev = 8;
                }
                else
                {
                    randPrev = rands - 1;
                }

                this.gameObject.GetComponent<SpriteRenderer>().sprite = BG_sprites[rands];

                // The new sprite shows at whatever alpha the last fade left, and the fade begins
                // 0.2 s later.
                yield return new WaitForSeconds(0.2f);
                // Twenty steps of 0.05 at 0.04 s each run the road blend and the sprite alpha from 5%
                // to 100% in about 0.8 s.
                for (int incre = 1; incre <= 20; incre++) {
                    float portion = 0.05f;
                    Color32 spriteColor = this.gameObject.GetComponent<SpriteRenderer>().color;
                    // The float is truncated to a byte: step 1 gives 12.75, so 12, and step 20
                    // gives 255. On later switches the alpha therefore drops from 255 to 12 before
                    // climbing again.
                    byte trans = (byte)Mathf.Lerp(0f, 255f, incre * portion);
                    spriteColor = new Color32(spriteColor.r, spriteColor.g, spriteColor.b, trans);
                    this.gameObject.GetComponent<SpriteRenderer>().color = spriteColor;
                    //change road
                    float transRoad = Mathf.Lerp(0f, 1f, incre * portion);
                    // The Color32 entries convert to Color for Color.Lerp. With randPrev 8, rands
                    // 0 and transRoad 0.5, the road sits halfway between the last and the first
                    // palette colors.
                    roadMaterial.color = Color.Lerp(RoadColors[randPrev], RoadColors[rands], transRoad);
                    roadEdgeMaterial.color = Color.Lerp(roadEdges[randPrev], roadEdges[rands], transRoad);
                    roadLineMaterial.color = Color.Lerp(roadLines[randPrev], roadLines[rands], transRoad);                   
                    yield return new WaitForSeconds(0.04f);
                }
            }
        }
    }
}
