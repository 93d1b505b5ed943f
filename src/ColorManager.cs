/*
 * Holds the ten six-color palettes, one per character, and runs the random draw that unlocks
 * colors. Awake fixes the palette order in colorSets and flattens it into allColors, so position k
 * in allColors is color k % 6 of set k / 6, the same layout as CharacterSelection.isColorUnlocked.
 * FloodFill colors tiles through getRandomColor. getRandomColorFromAll marks a drawn color
 * unlocked and shows it in a popup that a coroutine hides after three seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;


    public class ColorManager : MonoBehaviour
    {
        public GameObject go, showColorUnlocked;
        public Text showColorText;

        private CharacterSelection cs;
        public GameObject UiScripts;
        /// <summary>
        /// A palette's position in this list, set by the Add order in Awake rather than by
        /// declaration order, is its character index.
        /// </summary>
        public List<Color32[]> colorSets = new List<Color32[]>();
        public List<Color32> allColors = new List<Color32>();
        /// <summary>
        /// Title of each set in colorSets order, read by getRandomColorFromAll as
        /// nameOfColorSets[idx / 6].
        /// </summary>
        string[] nameOfColorSets = { "Dont be a Square", "Retro is the new New", "! Stare Me ", "Shades of Grey", "Candy Rush", "Beach Party", "Claned  ", "Neon Disco", "6 6 6", "All That Rainbow stuff" };


        /// <summary>
        /// Each palette must hold six colors: Awake copies exactly six from every set, and the
        /// unlock flags assume six per set.
        /// </summary>
        Color32[] psychedelicColors = new Color32[]{
        
        new Color32(0,32,255,255),
        new Color32(223,0,255,255),
        new Color32(255,223,0,255),
        new Color32(32,255,0,255),
        new Color32(0,255,223,255),
        new Color32(255,0,32,255)

    };

        Color32[] retroColors = new Color32[]{
        new Color32(0,81,92,255),
        new Color32(252,251,184,255),
        new Color32(179,130,53,255),
        new Color32(166,20,7,255),
        new Color32(91,4,0,255),
        new Color32(136,167,100,255),
    
    

    };

        Color32[] funkColors = new Color32[]{
        new Color32(151,201,170,255),
        new Color32(184,178,28,255),
        new Color32(235,127,19,255),
        new Color32(255,10,59,255),
        new Color32(64,48,54,255),
        new Color32(240,182,3,255)
    };

        Color32[] Aztec = new Color32[]{
        new Color32(54,54,54,255),
        new Color32(232,43,49,255),
        new Color32(245,246,246,255),
        new Color32(239,213,32,255),
        new Color32(136,201,191,255),
        new Color32(33,214,66,255)
    };


        Color32[] DevilColors = new Color32[]{
        new Color32(212,237,5,255),
        new Color32(237,178,4,255),
        new Color32(237,92,4,255),
        new Color32(194,3,74,255),
        new Color32(1,71,82,255),
        new Color32(252,8,65,255)

    };

        Color32[] RainbowColors = new Color32[]{
        new Color32(148,0,211,255),
        new Color32(0,0,255,255),
        new Color32(0,255,0,255),
        new Color32(255,255,0,255),
        new Color32(255,127,0,255),
        new Color32(255,0,0,255)

    };
        Color32[] NeonColors = new Color32[]{
        new Color32(254,0,0,255),
        new Color32(253,254,2,255),
        new Color32(11,255,1,255),
        new Color32(1,30,254,255),
        new Color32(254,0,246,255),
        new Color32(0,236,255,255)

    };

        Color32[] GreyShadesColors = new Color32[]{
        new Color32(20,20,20,255),
        new Color32(60,60,60,255),
        new Color32(100,100,100,255),
        new Color32(140,140,140,255),
        new Color32(180,180,180,255),
        new Color32(220,220,220,255)

    };


        Color32[] sweetColors = new Color32[]{
        new Color32(255,248,203,255),
        new Color32(255,194,228,255),
        new Color32(179,255,191,255),
        new Color32(179,184,255,255),
        new Color32(205,252,255,255),
        new Color32(255,181,190,255)

    };

        Color32[] beachColors = new Color32[]{
        new Color32(150,204,206,255),
        new Color32(255,238,173,255),
        new Color32(255,111,105,255),
        new Color32(255,204,92,255),
        new Color32(136,216,176,255),
        new Color32(206,180,150,255)

    };


        /// <summary>
        /// colorSets is filled here in Awake, before FloodFill's Start builds the first tiles with
        /// getRandomColor.
        /// </summary>
        private void Awake()
        {
         
            colorSets.Add(psychedelicColors);
            colorSets.Add(retroColors);
            colorSets.Add(funkColors);
            colorSets.Add(GreyShadesColors);
            colorSets.Add(sweetColors);
            colorSets.Add(beachColors);
            colorSets.Add(Aztec);
            colorSets.Add(NeonColors);
            colorSets.Add(DevilColors);
            colorSets.Add(RainbowColors);

            // CharacterSelection supplies the tile sprite shown beside a newly drawn color.
            cs = UiScripts.GetComponent<CharacterSelection>();

            // Builds 60 entries in set order, so set 1 fills positions 6 to 11.
            for (int i = 0; i < colorSets.Count; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    allColors.Add(colorSets[i][j]);
                }
            }



        }


        public Color getRandomColor(int selectIndex)
        {

            // Random.Range with int bounds excludes the upper one, so this picks any of the set's
            // entries, 0 to 5 for a six-color set.
            return colorSets[selectIndex][UnityEngine.Random.Range(0, colorSets[selectIndex].Length)];
        }


        public Color getRandomColorFromAll()
        {
            // Draws from all 60 colors, owned ones included, so a draw may bring nothing new.
            int idx = UnityEngine.Random.Range(0, allColors.Count);

                
            if (CharacterSelection.isColorUnlocked[idx])
            {
                CharacterSelection.isColorUnlocked[idx] = true;
                showColorText.text = "Already Unlocked, Try Again";
            }
            else
            {
                CharacterSelection.isColorUnlocked[idx] = true;
                // Example: idx 37 is color 1 of set 6, so the text names set 6 and the popup shows
                // tile sprite 6.
                showColorText.text = "New Color Unlocked in " + nameOfColorSets[(idx/6)];
            }
            showColorUnlocked.GetComponent<Image>().color = allColors[idx];
            showColorUnlocked.GetComponent<Image>().sprite = cs.tileSprites[idx/6];

            showColorText.gameObject.SetActive(true);
            showColorUnlocked.SetActive(true);
            // Each draw stops the last draw's timer and starts its own, which hides the popup after 3 seconds.
            StopAllCoroutines();
            StartCoroutine(wait());
          
            // Returns the drawn color whether or not it was new.
            return allColors[idx];

        }
        IEnumerator wait()
        {
            yield return new WaitForSeconds(3.0f);
           
            showColorUnlocked.SetActive(false);
            showColorText.gameObject.SetActive(false);
        }
    }
