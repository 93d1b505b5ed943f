    /*
     * Runs the board of a color flood climbing game: a grid of colored tiles, the player standing
     * on one of them, and bombs, coins and walls spawned above. CallMethodsInFloodFill takes a hit
     * on a tile, recolors the player's connected region to that tile's color, gathers the now
     * larger region with DFS, moves the player to its highest tile and resolves any coins or bombs
     * inside it. Update calls PlatformMaintenaince once the player passes nextPlatformCheck; it
     * adds rows on top, drops as many at the bottom and spawns new items. Tiles are found by
     * position through Physics2D, so every lookup needs a collider at that cell.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using UnityEngine;
    using System;

    public class FloodFill : MonoBehaviour
    {

        /// <summary>
        /// Rises by each frame's whole-number climb in Update; topScore keeps the highest value
        /// reached.
        /// </summary>
        public static int currentScore;
        public static int topScore = 0;
    
        public static int coinsCollected;
        /// <summary>
        /// Static so CharacterSelection can see whether a player exists; setPlayer replaces it.
        /// </summary>
        public static GameObject player;
        public int columns; //number of columns in the game grid
        /// <summary>
        /// Used as the exclusive upper y bound of the grid, raised by UpdateGrid; the bottom row's
        /// y is read from tilesObject[0].
        /// </summary>
        public int rows; //number of rows in the game grid

        /// <summary>
        /// Player position at the last grid update; PlatformMaintenaince grows the grid by the y
        /// gained since then.
        /// </summary>
        public Vector2 prePlayerPos;

        /// <summary>
        /// Shared with CharacterSelection: tileSprite for new tiles, floodSprite for tiles the
        /// player's region has covered.
        /// </summary>
        public static  Sprite floodSprite;
        public static Sprite tileSprite;

        public GameObject floorTile; //game tile box prefab
        public GameObject bomb; //bomb Sprite prefab
        public GameObject coin;
        public GameObject wall;
        public GameObject node;
        private int minY;
        /// <summary>
        /// y reached by the current spawn pass; PlatformMaintenaince resets it before each item
        /// type.
        /// </summary>
        private float spawnedUpto = 0;
        private float wallSpawnedUpto=0;
        private Vector2 deltaPlayerPos;
        private Vector2 prevPlayerPos;
        private Transform boardHolder;
        /// <summary>
        /// Player y that triggers the next PlatformMaintenaince; 0 at first, and new items only go
        /// at or above it.
        /// </summary>
        private float nextPlatformCheck;

        /// <summary>
        /// connectedTiles holds the region DFS found from the player; adjacentTiles is reused by
        /// every GetAdjacentTHitTilesPosition call.
        /// </summary>
        List<Vector2> connectedTiles = new List<Vector2>();
        List<Vector2> adjacentTiles = new List<Vector2>();

        public List<Vector2> gridPositions = new List<Vector2>();
        /// <summary>
        /// Cells not yet given a bomb, coin or wall; spawning takes cells out of it.
        /// </summary>
        List<Vector2> freePositions = new List<Vector2>();
        public List<GameObject> tilesObject = new List<GameObject>();
        public List<GameObject> spawnedBombs = new List<GameObject>();
        public List<GameObject> spawnedCoins = new List<GameObject>();
        public List<GameObject> spawnedWalls = new List<GameObject>();
        /// <summary>
        /// Parallel to tilesObject: visited[k] is the DFS mark of tilesObject[k].
        /// </summary>
        List<bool> visited = new List<bool>();
        Queue<GameObject> Q = new Queue<GameObject>(); //GameTiles List gObjQueue

        private ColorManager cm;
        

        private void Awake()
        {
            cm = GetComponent<ColorManager>();
          
        }
        /// <summary>
        /// Destroys any previous player, spawns the chosen model at (8, 14) and points the camera
        /// script at it.
        /// </summary>
        public void setPlayer(GameObject character)
        {
            if (FloodFill.player != null)
            {
                Destroy(FloodFill.player);
            }
            FloodFill.player = (GameObject)Instantiate(character, new Vector2(8, 14), Quaternion.identity);
            FloodFill.player.name = "player";
            GetComponent<cameraFollow1>().followMeIdiot(FloodFill.player);

        }

   
        void Start()
        {
            
            currentScore = -13;
            SetupScene();
         
            // Needs player already set through setPlayer; node becomes the tile under the player,
            // where floodFill starts.
            prePlayerPos = player.transform.position;
            node = FindGameObjectFromPos(player.transform.position); 
    

        }


        /// <summary>
        /// Adds addMoreRows rows above the current top and removes as many from the bottom,
        /// starting at minY, one column at a time. With rows 30, addMoreRows 3 and minY 0, it
        /// creates tiles at y 30 to 32, destroys those at y 0 to 2 and leaves rows at 33. With
        /// addMoreRows 0 nothing changes.
        /// </summary>
        void UpdateGrid(int addMoreRows, int minY)
        {
            for (int i = 0; i < columns; i++)
            {
                for (int j = rows; j < rows+addMoreRows; j++)
                {

                    gridPositions.Add(new Vector2(i,j));

                    freePositions.Add(new Vector2(i, j));
                    GameObject tile = (GameObject)Instantiate(floorTile, new Vector2(i, j), Quaternion.identity); //create tile prefab
                    tile.GetComponent<SpriteRenderer>().color = cm.getRandomColor(CharacterSelection.selectionIndex);
                    tile.GetComponent<SpriteRenderer>().sprite = FloodFill.tileSprite;
                    tilesObject.Add(tile);
                    visited.Add(false);
                    
                }
                for (int j = minY; j < minY+addMoreRows; j++)
                {
                    node = FindGameObjectFromPos(player.transform.position);
                    connectedTiles.Remove(new Vector2(i, j));
                    // Drops the first entry marked true, if there is one; resetVisited rewrites
                    // the flags before the next DFS.
                    visited.Remove(true);
                    // Found in tilesObject rather than through its collider, as a wall may stand over it.
                    GameObject removedTile = tilesObject.Find(t => (Vector2)t.transform.position == new Vector2(i, j));
                    tilesObject.Remove(removedTile);
                    gridPositions.Remove(new Vector2(i, j));
                    freePositions.Remove(new Vector2(i, j));
                    Destroy(removedTile);
                }
               
            }
            rows = rows + addMoreRows;
        }


        /// <summary>
        /// Scanline fill from node, the tile under the player: every tile reachable from it through
        /// tiles of its color takes replacementColor. Each dequeued tile that still has the target
        /// color is widened west and east along its row, the run is recolored, and each
        /// target-colored tile above or below the run is queued. A tile queued twice is skipped on
        /// the later pass because it no longer matches.
        /// </summary>
        public void floodFill(Color replacementColor)
        {

            Color targetColor = node.GetComponent<SpriteRenderer>().color;       //target

            if (node.GetComponent<SpriteRenderer>().color != targetColor) return;
            // Filling with the color already there would leave every tile matching, so the queue
            // would never empty.
            if (node.GetComponent<SpriteRenderer>().color == replacementColor) return;

            Q.Enqueue(node); //enqueue is like push_back(), which adds the node at the end of the queue
            while (Q.Count > 0)         //queue is not empty
            {
                GameObject n = Q.Dequeue(); //dequeue removes the element from queue. In order to get the first node gObjNode++ and remove node from the node/queue list. i.e 'Dequeue()'
                if (FindColorOfGameObjectFromPos(new Vector2(n.transform.position.x, n.transform.position.y)) == targetColor)
                {
                    // x1 and x2 are the west and east ends of the run along row y.
                    int x1 = (int)n.transform.position.x;
                    int x2 = (int)n.transform.position.x;
                    int y = (int)n.transform.position.y;

                    while (x1 > 0 && FindColorOfGameObjectFromPos(new Vector2(x1 - 1, y)) == targetColor) 
                    {
                        x1--;        //Move west
                    }

                    while (x2 < columns - 1 && FindColorOfGameObjectFromPos(new Vector2(x2 + 1, y)) == targetColor) 
                    {
                        x2++;       //Move East
                    }

                    for (int x = x1; x <= x2; x++)   //Loop through all X values from x1 to x2
                    {
                        FindGameObjectFromPos(new Vector2(x, y)).GetComponent<SpriteRenderer>().color = replacementColor;
                        // The bottom row's y comes from tilesObject[0] and rows - 1 is the top
                        // row, so the fill stays inside the grid.
                        if (y > tilesObject[0].transform.position.y && FindColorOfGameObjectFromPos(new Vector2(x, y - 1)) == targetColor)
                        {
                            Q.Enqueue(FindGameObjectFromPos(new Vector2(x, y - 1)));      //south
                        }
                        if (y < rows - 1 && FindColorOfGameObjectFromPos(new Vector2(x, y + 1)) == targetColor)
                        {
                            Q.Enqueue(FindGameObjectFromPos(new Vector2(x, y + 1)));       //north
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recursive depth first search from v over same-colored up, down, left and right
        /// neighbours, marking each tile in visited and recording it in connectedTiles; the
        /// recursion can grow as deep as the region is large.
        /// </summary>
        public void DFS(Vector2 v)
        {
           
            visited[tilesObject.IndexOf(FindGameObjectFromPos(v))] = true;
            connectedTiles.Add(v);
            List<Vector2> adjacentTiles = GetAdjacentTHitTilesPosition(v);
            // Copied to an array because the recursive calls clear and refill the shared
            // adjacentTiles list.
            Vector2[] adjacentTilesArr = adjacentTiles.ToArray();
            for (int i = 0; i < adjacentTilesArr.Length; i++)
            {
                if (visited[tilesObject.IndexOf(FindGameObjectFromPos(adjacentTilesArr[i]))] == false)
                {
                    DFS(adjacentTilesArr[i]);
                }

            }
        }
        void Update()
        {
            //if we reach next platform add more
            if (player.transform.position.y > nextPlatformCheck)
            {
                PlatformMaintenaince();
              
            }

            //postion and score
            deltaPlayerPos = (Vector2)player.transform.position - prevPlayerPos;
            prevPlayerPos = player.transform.position;
            // The cast truncates each frame's change, so a climb of 0.5 in one frame adds nothing,
            // while a move of 12 from FindMaxYInVisited adds 12.
            currentScore = (currentScore + (int)deltaPlayerPos.y);
            getTopScore(currentScore);

            //object Destry
            for (int i = 0; i < spawnedBombs.Count; i++)
            {
                // Items more than 10 below the player are destroyed; i-- revisits the index the
                // next item has shifted into.
                if (spawnedBombs[i].transform.position.y < player.transform.position.y-10)
                {
                    Destroy(spawnedBombs[i]);
                    spawnedBombs.Remove(spawnedBombs[i]);
                    i--;
                  
                }

            }

            for (int i = 0; i < spawnedCoins.Count; i++)
            {
                if (spawnedCoins[i].transform.position.y < player.transform.position.y - 10)
                {
                    Destroy(spawnedCoins[i]);
                    spawnedCoins.Remove(spawnedCoins[i]);
                    i--;

                }

            }

            for (int i = 0; i < spawnedWalls.Count; i++)
            {
                if (spawnedWalls[i].transform.position.y < player.transform.position.y - 10)
                {
                    Destroy(spawnedWalls[i]);
                    spawnedWalls.Remove(spawnedWalls[i]);
                    i--;

                }

            }

        }


        public void SetupScene()
        {
         
            InitialiseList();
            BoardSetup();
        }

        // Clears our list gridPositions and prepares it to generate a new board.
        void InitialiseList()
        {

            gridPositions.Clear();
            freePositions.Clear();

            // Loop through x axis (columns).
            for (int x = 0; x < columns; x++)
            {
                // Within each column, loop through y axis (rows).
                for (int y = 0; y < rows; y++)
                {
                    // At each index add a new Vector2 to our list with the x and y coordinates of that position.
                    gridPositions.Add(new Vector2(x, y));
                    
                    freePositions.Add(new Vector2(x, y));

                }
            }


        }

        /// <summary>
        /// Creates one tile per grid position, colored at random from the selected character's set
        /// and drawn with tileSprite, plus a matching visited flag.
        /// </summary>
        void BoardSetup()
        {

            for (int i = 0; i < gridPositions.Count; i++)
            {
               
                GameObject tile = (GameObject)Instantiate(floorTile, gridPositions[i], Quaternion.identity); //create tile prefab
                tile.GetComponent<SpriteRenderer>().color = cm.getRandomColor(CharacterSelection.selectionIndex);
                tile.GetComponent<SpriteRenderer>().sprite = FloodFill.tileSprite;
                tilesObject.Add(tile);
                visited.Add(false);
                

            }


        }


        /// <summary>
        /// Draws cells without replacement from freePositions, so bombs, coins and walls never
        /// share a cell. Cells below nextPlatformCheck are dropped.
        /// </summary>
        void spawnAtRandomPosFromGridPositions(GameObject itemToSpawn, float upto)
        {
            // Each placed item advances spawnerIndex by 10, so a pass from 0 to 34 places four
            // items, at steps 0, 10, 20 and 30; a dropped cell does not advance it.
            float spawnerIndex = spawnedUpto;
           
            while(spawnerIndex < upto)

            {
            
                int randomIndex = UnityEngine.Random.Range(0, freePositions.Count);
                Vector2 cell = freePositions[randomIndex];
                freePositions.RemoveAt(randomIndex);
                if (cell.y >= nextPlatformCheck)
                {
                    GameObject go = (GameObject)Instantiate(itemToSpawn, cell, Quaternion.identity);

                    if (go.tag == "bomb")
                    {
                        spawnedBombs.Add(go);                    
                    }
                    if (go.tag == "coin")
                    {
                        spawnedCoins.Add(go);
                    }
                    if (go.tag == "wall")
                    {
                        spawnedWalls.Add(go);
                    }

                    
                    spawnerIndex += 10;
                }

            }

            spawnedUpto = upto;
 
        }

        void PlatformMaintenaince()
        {
            // With the player at y 8, this is 20. Bombs fill up to 34 (4 items), coins up to 74
            // (8) and walls up to 94 (10), each counted from the last check (0 at first).
            float lastPlatformCheck = nextPlatformCheck;
            nextPlatformCheck = player.transform.position.y+12;
            // The rows added equal the whole-number climb since the last update, and minY is the
            // current bottom row, so the grid keeps its height.
            Vector2 deltaPos = (Vector2)player.transform.position - prePlayerPos;//get change in position
            minY = (int)tilesObject[0].transform.position.y;
            UpdateGrid(((int)deltaPos.y), minY);
            prePlayerPos = player.transform.position;
            // Each call counts its items from the last check, so counts stay the same as the player climbs.
            spawnedUpto = lastPlatformCheck;
            spawnAtRandomPosFromGridPositions(bomb, (nextPlatformCheck + 14));
            spawnedUpto = lastPlatformCheck;

            spawnAtRandomPosFromGridPositions(coin, (nextPlatformCheck + 54));
            spawnedUpto = lastPlatformCheck;

            spawnAtRandomPosFromGridPositions(wall, (nextPlatformCheck + 74));

        }


    
        /// <summary>
        /// Returns the up, down, left and right neighbours of hit (|i| != |j| leaves out the centre
        /// and diagonals) that lie inside the grid and share hit's color. The list returned is the
        /// shared adjacentTiles, cleared on every call.
        /// </summary>
        List<Vector2> GetAdjacentTHitTilesPosition(Vector2 hit)
        {
            adjacentTiles.Clear();
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    if ((Mathf.Abs(i) != Mathf.Abs(j)) && (((hit.x + i) >= 0) && ((hit.x + i) < columns)))
                    {
                        if (!((hit.x + i) == hit.x && (hit.y + j) == hit.y))
                        {
                            if (((hit.y + j) >= tilesObject[0].transform.position.y) && ((hit.y + j) < rows))
                            {

                                if (FindColorOfGameObjectFromPos(hit) == FindColorOfGameObjectFromPos(new Vector2(hit.x + i, hit.y + j)))
                                {

                                    adjacentTiles.Add(new Vector2(hit.x + i, hit.y + j));
                                }
                            }

                        }
                    }
                }
            }

            return adjacentTiles;
        }


        /// <summary>
        /// Gives every tile of the region the flood sprite and moves the player to its highest
        /// tile; the comparison is strict, so among tiles at the top y the first one in
        /// connectedTiles wins.
        /// </summary>
        void FindMaxYInVisited()
        {
            Vector2 highestTile = new Vector2(0, 0);
            for (int i = 0; i < connectedTiles.Count; i++)
            {
                FindGameObjectFromPos(connectedTiles[i]).GetComponent<SpriteRenderer>().sprite = FloodFill.floodSprite;
                if (highestTile.y < (int)connectedTiles[i].y)
                {
                    highestTile.y = ((int)connectedTiles[i].y);
                    highestTile.x = ((int)connectedTiles[i].x);
                }

            }
            player.transform.position = new Vector2(highestTile.x, highestTile.y);
        }

        private Color FindColorOfGameObjectFromPos(Vector2 pos)
        {
            return FindGameObjectFromPos(pos).GetComponent<SpriteRenderer>().color;
        }
        /// <summary>
        /// Physics2D.OverlapPoint returns null where no collider is found, so each position passed
        /// here must hold a collider, normally a tile.
        /// </summary>
        private GameObject FindGameObjectFromPos(Vector2 pos)
        {
            return Physics2D.OverlapPoint(pos).gameObject;
        }
        /// <summary>
        /// Order matters: the fill comes first so DFS sees the merged region, resetVisited clears
        /// old marks and connectedTiles before DFS, and the item checks read the connectedTiles
        /// that DFS just built.
        /// </summary>
        public void CallMethodsInFloodFill(RaycastHit2D hit)
        {
            Color col = hit.collider.gameObject.GetComponent<SpriteRenderer>().color;
            this.floodFill(col);
            resetVisited();
            DFS(player.transform.position);
            FindMaxYInVisited();


            checkFloodContents();

        }

        private void checkFloodContents()
        {
            
            // A coin on any tile of the region is collected: counted, its sound played at the
            // camera, and removed; i-- with break re-examines the coin that shifts into slot i.
            for (int i = 0; i < spawnedCoins.Count; i++)
            {
                for (int j = 0; j < connectedTiles.Count; j++)
                {
                    if (spawnedCoins.Count != 0 && (Vector2)spawnedCoins[i].transform.position == connectedTiles[j])
                    {
                     
                        
                        coinsCollected++;
                        AudioSource.PlayClipAtPoint(spawnedCoins[i].GetComponent<AudioSource>().clip, Camera.main.transform.position);
                        Destroy(spawnedCoins[i]);
                        spawnedCoins.RemoveAt(i);
                        i--;
                        break;

                    }
                }

            }


            // Any bomb on the region pushes nearby bodies away, plays its sound and sets both the
            // current and previous game state to gameover; the bomb stays in the list.
            for (int i = 0; i < spawnedBombs.Count; i++)
            {
                for (int j = 0; j < connectedTiles.Count; j++)
                {
                    if ((Vector2)spawnedBombs[i].transform.position == connectedTiles[j])
                    {
                        FloodFill.AddExplosionForce(spawnedBombs[i].transform.position, 5f);
                        spawnedBombs[i].GetComponent<AudioSource>().Play();
                        GameStateManager.gameState = GameStateManager.GameStates.gameover;
                        GameStateManager.prevGameState = GameStateManager.GameStates.gameover;
                     
                    }
                }

            }
         
        }

        /// <summary>
        /// Clears every DFS mark and also connectedTiles, ready for the next DFS.
        /// </summary>
        private void resetVisited()
        {
            for (int i = 0; i < tilesObject.Count; i++)
            {
                visited[i] = false;
                    connectedTiles.Clear();
            }
        }

        private void getTopScore(int score)
        {
            if (topScore < score)
            {
                topScore = score;
            }

        }
        // Apply Force to all Affected Rigidbody
        public static void AddExplosionForce(Vector3 expPosition, float expRadius)
        {
            // Each body within expRadius is pushed along the direction away from the blast, scaled
            // by 1 - distance / expRadius clamped at 0 and by a random whole strength from 50 to
            // 299. A body 2 units away with radius 5 and strength 100 gets a force of 0.6 * 100 =
            // 60.
            var affectedObjects = Physics2D.OverlapCircleAll(expPosition, expRadius);
            for (var i = 0; i < affectedObjects.Length; i++)
            {
                var rigidbody = affectedObjects[i].GetComponent<Rigidbody2D>();
                if (rigidbody != null)
                {
                    var dir = rigidbody.transform.position - expPosition;
                    var calc = 1 - (dir.magnitude / expRadius);
                    if (calc <= 0)
                    {
                        calc = 0;
                    }
                    float r = UnityEngine.Random.Range(50, 300);
                    // Raises the body's draw order; this needs a SpriteRenderer on the same object
                    // as the body.
                    rigidbody.GetComponent<SpriteRenderer>().sortingOrder = 2;
                    rigidbody.AddForce(dir.normalized * r * calc);
                }
            }
        }

    }//class
