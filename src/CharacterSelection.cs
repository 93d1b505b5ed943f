/*
 * Lets the player pick a character from the selection panel and unlocks characters through their
 * color sets. Static arrays hold one unlock flag per character and six per color set, so
 * ColorManager can set color flags directly. Start restores the last played character's sprites
 * and model into FloodFill's static fields. Select unlocks a character once every color of its set
 * is owned; otherwise it opens the color panel, and for an unlocked character it hands the model
 * to OnClickFuntions to restart the level. Update keeps the panel's lock overlays cleared for
 * unlocked characters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


    public class CharacterSelection : MonoBehaviour
    {
        public GameObject ffGo, go, characterPanel,shopText;
        private FloodFill ff;
        private OnClickFuntions ocf;
        /// <summary>
        /// Indexed by character: entry i of tileSprites, floodSprites and models, and set i of
        /// ColorManager.colorSets, all belong to character i.
        /// </summary>
        public List<Sprite> tileSprites = new List<Sprite>(); 
        public List<Sprite> floodSprites = new List<Sprite>();
        public List<GameObject> models = new List<GameObject>();
        /// <summary>
        /// Character last clicked in Select; FloodFill reads it to choose which color set new tiles
        /// draw from.
        /// </summary>
        public static int selectionIndex = 0;
    
        private ColorManager cm;
    
        public GameObject colorPanel;
        public List<GameObject> colorsInSet = new List<GameObject>();
       

      
        /// <summary>
        /// One flag per character; isColorUnlocked holds six flags per character, so color j of set
        /// s is at s * 6 + j (set 2, color 4 is 16).
        /// </summary>
        public static bool[] isUnlocked = new bool[10];
        public static bool[] isColorUnlocked = new bool[60]; 

        public static int selectedFloodTileSprite = 0;
        public static int selectedTileSprite = 0;
    
        public static CharacterSelection instance = null;

        public static int currentlyPlayingIndex = 0;

        public GameObject BuyButton;

         
    
        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < isUnlocked.Length; i++)
            {
                // Child i of the panel is character i's slot; its child 1 is the lock overlay,
                // hidden by making it fully transparent.
                if (isUnlocked[i])
                {
                    characterPanel.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
            
            }
        }

        private void Awake()
        {
      
            cm = go.GetComponent<ColorManager>();
        }

        void Start()
        {
            selectionIndex = currentlyPlayingIndex;
            selectedTileSprite = currentlyPlayingIndex;
            selectedFloodTileSprite = currentlyPlayingIndex;
            // The static sprites are only filled when empty, so a choice made earlier is kept when
            // this object starts again.
            if (FloodFill.floodSprite == null) 
            {
                FloodFill.floodSprite = floodSprites[currentlyPlayingIndex];
            }
            if (FloodFill.tileSprite == null)
            {
                FloodFill.tileSprite = tileSprites[currentlyPlayingIndex];
            }
            ff = ffGo.GetComponent<FloodFill>();
            ocf = GetComponent<OnClickFuntions>();
            // Spawns the model only when no player exists yet; later changes go through
            // OnRestartLevel in Select.
            if (FloodFill.player == null)
            {
                ff.setPlayer(models[currentlyPlayingIndex]);
            }
            for (int i = 0; i < isUnlocked.Length; i++)
            {
                if (isUnlocked[i])
                {
                    characterPanel.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
            
            }

            // Colors 0 to 5, the first set, start unlocked, so character 0 passes the color set
            // check; each pass also clears character 0's lock overlay.
            for (int i = 0; i < 6; i++)
            {
                isColorUnlocked[i] = true;
                characterPanel.transform.GetChild(0).GetChild(1).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            
            }


        }

        public void Select(int index)
        {
            GetComponent<AudioSource>().Play();
            selectionIndex = index;
            // May unlock the character, or open the color panel showing which of its colors are
            // still locked.
            checkIfUnLocked(index);
        
            if (isUnlocked[index] == true)
            {
                if (index == selectionIndex)
                {
                    GameStateManager.gameState = GameStateManager.GameStates.playing;
                }
                if (index < 0 || index >= models.Count)
                {
                    return;
                }
            
                // Sprites go into FloodFill's static fields so tiles built after the restart use
                // this character's look.
                selectedFloodTileSprite = index;
                FloodFill.floodSprite = floodSprites[selectedFloodTileSprite];
            
                selectedTileSprite = index;
                FloodFill.tileSprite = tileSprites[selectedTileSprite];
                currentlyPlayingIndex = index;
                ocf.OnRestartLevel(models[currentlyPlayingIndex]);
                GameStateManager.gameState = GameStateManager.GameStates.playing;
            }
        
        }
        

        /// <summary>
        /// Does nothing for a character already unlocked. Otherwise it unlocks the character if its
        /// whole color set is owned, or fills the panel swatches from colorSets[index], hiding the
        /// lock overlay and disabling the button of owned colors and showing both for locked ones.
        /// For index 2, swatch j reads isColorUnlocked[12 + j].
        /// </summary>
        public void checkIfUnLocked(int index)
        {
            if (isUnlocked[index] == false)
            {
                if (checkIsColorSetUnlocked(index))
                {
                    isUnlocked[index] = true;
                    colorPanel.SetActive(false);
                }

                else
                {
                    colorPanel.SetActive(true);
                    for (int j = 0; j < colorsInSet.Count; j++)
                    {
                        colorsInSet[j].GetComponent<Image>().color = cm.colorSets[index][j];
                        colorsInSet[j].GetComponent<Image>().sprite = tileSprites[index];
                        if (isColorUnlocked[j + (6 * index)])
                        {
                            colorsInSet[j].transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                            colorsInSet[j].GetComponent<Button>().interactable = false;
                        }
                        else
                        {
                            colorsInSet[j].transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                            colorsInSet[j].GetComponent<Button>().interactable = true;
                        }
                    }
                }
            }
        }

        public bool checkIsColorSetUnlocked(int index)
        {
            // Turns the character index into the first flag of its set: index 3 checks flags 18 to
            // 23 when colorsInSet holds six swatches, and any locked one returns false.
            index = index * 6;
            for (int i = 0; i < colorsInSet.Count; i++)
            {
                if (isColorUnlocked[i + index] == false)
                {
                    return false;
                }

            }
            return true;

        }
        
    }
