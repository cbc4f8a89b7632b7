/*
 * Builds a randomised, decorated map when the scene starts, with the layout chosen by
 * NewGameButtons.map_type. Map_Updates first swaps the post-processing profile, map tint and
 * particle systems for that type. WallGenerate then rings the area, and the generators run in a
 * fixed order. Most generators draw random integer cells in x -200..199, y -80..79, redraw until
 * the shared Decorations grid shows the cell free, instantiate a prefab and mark the cell, so each
 * one avoids what earlier ones placed. Afterwards coroutines keep spawning apples on a wave timer
 * (types 0 and 1) or drifting desert particle emission (type 2).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NdMapGenerator : MonoBehaviour
{
    /// <summary>
    /// Template objects cloned by the generators with Instantiate; each generator picks among its
    /// group with a 1..100 roll and cumulative thresholds.
    /// </summary>
    public GameObject mushroom1;
    public GameObject mushroom2;
    public GameObject mushroom3;
    public GameObject mushroom4;

    public GameObject stone1;
    public GameObject stone2;
    public GameObject stone3;
    public GameObject stone4;

    public GameObject cactus1;
    public GameObject oasis;
    public GameObject coconut;

    public GameObject dune1;
    public GameObject dune2;
    public GameObject dune3;

    /// <summary>
    /// Map_Updates switches these four off for map types 0 and 2, so they stay active only on map
    /// type 1.
    /// </summary>
    public GameObject stone1_snow;
    public GameObject stone2_snow;
    public GameObject stone3_snow;
    public GameObject stone4_snow;

    public GameObject grass1;
    public GameObject grass2;
    public GameObject grass3;
    public GameObject grass4;
    public GameObject smallgrass1;
    public GameObject smallgrass2;
    public GameObject smallgrass3;

    public GameObject leaf1;
    public GameObject leaf2;

    public GameObject torch;
    public GameObject wall;
    public GameObject verticalwall;
    public GameObject player;

    public GameObject barrel;
    public GameObject barrel2;
    public GameObject apple;

    public GameObject ice1;
    public GameObject ice2;
    public GameObject ice3;

    public GameObject snowflake1;
    public GameObject snowflake2;
    public GameObject snowflake3;
    public GameObject snowflake4;
    public GameObject snowflake5;

    public GameObject map;
    /// <summary>
    /// Profiles assigned to the Volume component on this same object by Map_Updates, one per map
    /// type.
    /// </summary>
    public UnityEngine.Rendering.VolumeProfile shader_grass;
    public UnityEngine.Rendering.VolumeProfile shader_ice;
    public UnityEngine.Rendering.VolumeProfile shader_desert;

    /// <summary>
    /// Map_Updates activates only the systems matching the current map type; snow_trail and
    /// Snow_Particles only for type 1.
    /// </summary>
    public ParticleSystem snow_trail;
    public ParticleSystem Default_Particles;
    public ParticleSystem Snow_Particles;
    public ParticleSystem Desert_Particles;

    public GameObject egg1;

    /// <summary>
    /// Cell sampled by the previous mushroom iteration; mushroom clusters are placed around it.
    /// Before the first iteration it holds whatever value the field already has.
    /// </summary>
    public int LastX;
    public int LastY;

    /// <summary>
    /// Occupancy grid for decoration placement: a cell holds 1 once something stands there. World
    /// cell (x, y) maps to [x + Dec_Eq, y + Dec_Eq], so world (0,0) is index (1000,1000). Placement
    /// draws x from -200..199 and y from -80..79, so the used indices stay well inside 0..2004 even
    /// with the ±1 neighbour marks. Being static, the grid outlives scene reloads, so Start clears it
    /// before each map is generated.
    /// </summary>
    public static int[,] Decorations = new int[2005, 2005];                              // для определения, заняты ли координаты ((1000,1000) - (0,0) НА КАРТЕ)
    public static int Dec_Eq = 1000;                                             // Dec[x+Eq,y+Eq]

    /// <summary>
    /// Cumulative thresholds for a 1..100 roll. Grass gives mushroom1 36%, mushroom2 36%, mushroom3
    /// 27% and mushroom4 1%; snow gives 4%, 4%, 42% and 50%.
    /// </summary>
    private int[] Mush_grass = {36, 72, 99, 100};
    private int[] Mush_snow = {4, 8, 50, 100};



    /// <summary>
    /// Holds the last instantiated object so the flip helpers can act on it; overwritten on every
    /// placement.
    /// </summary>
    private GameObject Ist;                                                     // "известный" объект для управления им (поворот обратно и преобразование в ненастоящий объект)

    /// <summary>
    /// Points at Mush_snow or Mush_grass, chosen at the start of MushroomGenerate.
    /// </summary>
    private int[] Mush;                                                         // Грибы

    void Start()                                                                // Применение всех функций генерации
    {
        System.Array.Clear(Decorations, 0, Decorations.Length);
        // Runs before any placement so the Volume profile, tint and particles match the map type
        // from the first frame.
        Map_Updates();

        WallGenerate();                                                         // Это надо запустить перед всеми функциями генерации чего-либо (чтобы не попасть в стену из-за того, что функция генерации была запушена после)

        // Map types 0 and 1 share these five generators. Barrels go first, so their plus-shaped
        // marks keep stones, mushrooms, torches and apples off the cells beside each barrel.
        if (NewGameButtons.map_type == 0 || NewGameButtons.map_type == 1)
            BarrelGenerate();                                                   // 1
    
        if (NewGameButtons.map_type == 0 || NewGameButtons.map_type == 1)
            StoneGenerate();                                                    // 2          

        if (NewGameButtons.map_type == 0 || NewGameButtons.map_type == 1)
            MushroomGenerate();                                                 // 3

        if (NewGameButtons.map_type == 0 || NewGameButtons.map_type == 1)
            TorchGenerate();                                                    // 4

        if (NewGameButtons.map_type == 0 || NewGameButtons.map_type == 1)
            AppleGenerate();                                                    // 5

        
        // Type 0 extras. Grass runs after the shared generators, so its 2301 tufts fill only the
        // cells still free.
        if (NewGameButtons.map_type == 0)
            GrassGenerate();                                                    // 6

        if (NewGameButtons.map_type == 0)
            LeavesGenerate();                                                   // 8
            
        if (NewGameButtons.map_type == 0)
            EasterEggs();                                                       // 10

        

        if (NewGameButtons.map_type == 1)
            IceGenerate();                                                      // 7

        if (NewGameButtons.map_type == 1)
            SnowflakeGenerate();                                                // 9

            

        // Desert layout. Oases are placed first but do not touch the grid, so cacti and dunes can
        // still land on them.
        if (NewGameButtons.map_type == 2)
            OasisGenerate();                                                       // 11
        
        if (NewGameButtons.map_type == 2)
            CactusGenerate();                                                      // 12

        
        if (NewGameButtons.map_type == 2)
            DuneGenerate();                                                        // 11
        

        // Set only for map type 1.
        if (NewGameButtons.map_type == 1)
            EffectManager.Freezing_time = 2100000; 
    }

    /// <summary>
    /// Chooses visuals by map type. Types 0 and 2 also deactivate the snow stones; a map type other
    /// than 0, 1 or 2 changes nothing here.
    /// </summary>
    void Map_Updates(){
        Debug.Log("Map: " + NewGameButtons.map_type);
        if (NewGameButtons.map_type == 1){
            gameObject.GetComponent<UnityEngine.Rendering.Volume>().profile = shader_ice;
            map.GetComponent<SpriteRenderer>().color = Color.white;
            snow_trail.gameObject.SetActive(true);
            Snow_Particles.gameObject.SetActive(true);
        } else if (NewGameButtons.map_type == 0){
            gameObject.GetComponent<UnityEngine.Rendering.Volume>().profile = shader_grass;
            stone1_snow.SetActive(false);
            stone2_snow.SetActive(false);
            stone3_snow.SetActive(false);
            stone4_snow.SetActive(false);
            Default_Particles.gameObject.SetActive(true);
        } else if (NewGameButtons.map_type == 2){
            gameObject.GetComponent<UnityEngine.Rendering.Volume>().profile = shader_desert;
            // Tint for the desert map sprite; types 0 and 1 set white or leave the sprite colour
            // as it is.
            map.GetComponent<SpriteRenderer>().color = new Color(0.8584906f, 0.7476468f, 0.4211463f);
            stone1_snow.SetActive(false);
            stone2_snow.SetActive(false);
            stone3_snow.SetActive(false);
            stone4_snow.SetActive(false);
            Desert_Particles.gameObject.SetActive(true);
            // Emission targets are drawn from 50..599 every 10 seconds. The coroutine runs until
            // this object is disabled or destroyed.
            StartCoroutine(VaryParticles(50, 600, 10f, Desert_Particles));
        }
    }

    /// <summary>
    /// Endless loop that moves the emission rate a tenth of the way toward a new random target on
    /// each pass. Assigning through the emission module struct writes straight back to the particle
    /// system.
    /// </summary>
    IEnumerator VaryParticles(int start, int end, float interval, ParticleSystem part){
        while(true){
            var em = part.emission;
            // Integer Random.Range excludes the upper bound, so the target is a whole number from
            // start to end - 1.
            float target = Random.Range(start, end);
            float rate = em.rateOverTime.constant;
            // Example: rate 100 and target 600 gives step 50, so the new rate is 150. The next
            // pass draws a fresh target, so the rate drifts rather than reaching any one target.
            float step = (target-rate) / 10f;
            em.rateOverTime = rate + step;
            Debug.Log(em.rateOverTime.constant);
            yield return new WaitForSeconds(interval);
        }
    }
    void Update()                                                                                                   // Вдруг нужно будет
    {
        
    }
    
    /// <summary>
    /// Places one egg in the outer side strips only: the loop rejects occupied cells and any x
    /// between -149 and 149, leaving x in -200..-150 or 150..199. The egg cell is not marked in
    /// Decorations.
    /// </summary>
    void EasterEggs(){
        Debug.Log("EggsPlaced");
        // The egg is the last type 0 generator, so it sees every mark made earlier.
        int x = Random.Range(-200, 200);
        int y = Random.Range(-80, 80);
        while(Decorations [x + Dec_Eq, y + Dec_Eq] == 1 || (x < 150 && x > -150)){
            x = Random.Range(-200, 200);
            y = Random.Range(-80, 80);
        }
        // Uses the same z of 10 as apples placed at start, grass and other ground decorations.
        Instantiate(egg1, new Vector3(x, y, 10), transform.rotation);
    }
    /// <summary>
    /// Places the starting apples, then hands over to Regenerate for later ones.
    /// </summary>
    void AppleGenerate(){
        Debug.Log("ApplesPlaced");
        // The bound is inclusive, so 15 apples are placed.
        for ( int i = 0; i <= 14; i++){
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }
            // Starting apples sit at z 10, while Regenerate spawns apples at z -0.5.
            Ist = Instantiate(apple, new Vector3(x, y, 10), transform.rotation);
            RotateObj_Hor(Ist);

            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
        // Regenerate places its first apple right away, before any wait.
        StartCoroutine(Regenerate());
    }

    /// <summary>
    /// Builds the border. Rows run at y 80.5 and -82.5 and columns at x 201 and -202, all outside
    /// the x -200..199, y -80..79 cells used for placement. Nothing here is marked in Decorations.
    /// </summary>
    void WallGenerate(){                                                                            // Создание стен
        Debug.Log("WallsPlaced");
        // i takes -201 + 4.3k for k = 0..93, so each horizontal row has 94 wall pieces.
        for ( float i = -201; i < 201; i += 4.3f){
            Instantiate(wall, new Vector3(i, 80.5f, 0.1f), transform.rotation);
            Instantiate(wall, new Vector3(i, -82.5f, -0.5f), transform.rotation);
        }
        
        // 0.5 is exact in float, so each side gets exactly 324 pieces from -81 to 80.5.
        for ( float i = -81; i < 81; i += 0.5f){
            Instantiate(verticalwall, new Vector3(201, i, -0.5f), transform.rotation);
            Instantiate(verticalwall, new Vector3(-202, i, -0.5f), transform.rotation);
        }
    }

    /// <summary>
    /// Mirrors an object left to right half the time by negating localScale.x; position and
    /// rotation are untouched.
    /// </summary>
    static void RotateObj_Hor(GameObject obj){                                  // Поворот по горизонтали
        // Integer Random.Range(1, 3) yields 1 or 2, so the flip chance is 50%.
        int rotate = Random.Range(1, 3);
        var theScale = obj.transform.localScale;

        if (rotate == 1)   
            theScale.x = - theScale.x;
        
        obj.transform.localScale = theScale;

    }
    /// <summary>
    /// Same coin flip as RotateObj_Hor but on localScale.y. Calling both gives four equally likely
    /// orientations.
    /// </summary>
    static void RotateObj_Ver(GameObject obj){                                  // Поворот по вертикали
        int rotate = Random.Range(1, 3);
        var theScale = obj.transform.localScale;

        if (rotate == 1) 
            theScale.y = - theScale.y;
        
        obj.transform.localScale = theScale;
    }

    void BarrelGenerate(){                                                      // Генерация бочек
        Debug.Log("BarrelsPlaced");
        // Inclusive bound, so 73 barrels.
        for ( int i = 0; i <= 72; i++){
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);
            // Drawn before the free-cell search and not affected by it: 1..10 (10%) gives barrel2
            // and 11..100 (90%) gives barrel.
            int type = Random.Range(1, 101);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }

            // type always lies in 1..100, so one of the branches always assigns Ist before the
            // flip.
            if (type <= 10)
                Ist = Instantiate(barrel2, new Vector3(x, y, -0.5f), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(barrel, new Vector3(x, y, -0.5f), transform.rotation);
            
            RotateObj_Hor(Ist);

            // Marks the barrel cell and its four orthogonal neighbours. Later generators then keep
            // one clear cell on each side, though diagonals stay free.
            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
            Decorations [x + 1 + Dec_Eq, y + Dec_Eq] = 1;
            Decorations [x - 1 + Dec_Eq, y + Dec_Eq] = 1;
            Decorations [x + Dec_Eq, y - 1 + Dec_Eq] = 1;
            Decorations [x + Dec_Eq, y + 1 + Dec_Eq] = 1;
        }
    }

    /// <summary>
    /// Self-restarting apple spawner. Each run places one apple, waits EnemyManager.wavetimes
    /// seconds, then starts a fresh copy of itself, so apples keep appearing for as long as this
    /// component runs coroutines.
    /// </summary>
    IEnumerator Regenerate(){                                                       // Генерация яблок
        int x = Random.Range(-200, 200);
        int y = Random.Range(-80, 80);

            // The search still avoids cells marked during generation, but the apple placed here is
            // not marked. Later respawns can therefore land on a cell an earlier respawned apple
            // took.
            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }
            Ist = Instantiate(apple, new Vector3(x, y, -0.5f), this.transform.rotation);
            RotateObj_Hor(Ist);

        yield return new WaitForSeconds(EnemyManager.wavetimes);
        StartCoroutine(Regenerate());
    }
    
    void MushroomGenerate(){                                                    // Генерация грибов
        Debug.Log("ShroomsPlaced");                                            // Создание \ генерация грибов, которые - ковер. Лед - больше; пустыня - ваще нет низких.
        
        if (NewGameButtons.map_type == 1)
            Mush = Mush_snow;
        else
            Mush = Mush_grass;
        
        // 221 iterations normally, or 351 on map type 1, because the loop bound is inclusive.
        int count = 220;
        if (NewGameButtons.map_type == 1)
            count += 130;
        
        for ( int i = 0; i <= count; i++){
            // Type is rolled once per iteration and used by whichever branch runs. Thresholds come
            // from Mush, so the same roll picks different mushrooms per map.
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            // This free cell is always drawn, even when the cluster branch ends up placing the
            // mushroom elsewhere.
            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }
            // Random.Range(1, 40) yields 1..39, and 10 of those values take the cluster branch.
            if (Random.Range(1, 40) <= 10)                                      // Шанс "ковра" - 10/40 = 25%
            {
                // Random.Range(-1, 2) with ints gives -1..1, so the cluster cell is the previous cell
                // or one of its neighbours and each retry may pick another one.
                int DeltaX = Random.Range(-1, 2);
                int DeltaY = Random.Range(-1, 2);
                // The break comes before the new cell is checked, so at most the first draw and
                // nine redraws can be used.
                int attempts = 10;
                
                // Up to 10 attempts; if the cell stays occupied attempts reaches 0 and no mushroom
                // is placed this iteration.
                while (Decorations [LastX + DeltaX + Dec_Eq, LastY + DeltaY + Dec_Eq] == 1)
                {
                    DeltaX = Random.Range(-1, 2);
                    DeltaY = Random.Range(-1, 2);
                    attempts -= 1;
                    if (attempts == 0)
                        break;
                }
                
                // attempts is still above zero only when the loop ended on a free cell.
                if (attempts != 0)
                {
                    // Cluster mushrooms go around the previous iteration's sampled cell instead of
                    // the x, y drawn in this iteration.
                    if (type <= Mush[0])
                        Ist = Instantiate(mushroom1, new Vector3(LastX + DeltaX, LastY + DeltaY, 10), transform.rotation);
                    else if (type <= Mush[1])
                        Ist = Instantiate(mushroom2, new Vector3(LastX + DeltaX, LastY + DeltaY, 10), transform.rotation);
                    else if (type <= Mush[2])
                        Ist = Instantiate(mushroom3, new Vector3(LastX + DeltaX, LastY + DeltaY, 10), transform.rotation);
                    else if (type <= Mush[3])
                        Ist = Instantiate(mushroom4, new Vector3(LastX + DeltaX, LastY + DeltaY, 10), transform.rotation);
                    
                    RotateObj_Hor(Ist);

                    Decorations [LastX + DeltaX + Dec_Eq, LastY + DeltaY + Dec_Eq] = 1;
                }
                
            }
            
            else {
                    if (type <= Mush[0])
                        Ist = Instantiate(mushroom1, new Vector3(x, y, 10), transform.rotation);
                    else if (type <= Mush[1])
                        Ist = Instantiate(mushroom2, new Vector3(x, y, 10), transform.rotation);
                    else if (type <= Mush[2])
                        Ist = Instantiate(mushroom3, new Vector3(x, y, 10), transform.rotation);
                    else if (type <= Mush[3])
                        Ist = Instantiate(mushroom4, new Vector3(x, y, 10), transform.rotation);
                RotateObj_Hor(Ist);

                Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
            }
            // Recorded in both branches. After a cluster iteration, the x, y stored here were
            // never marked, so the next cluster can place on that exact cell through a delta of
            // (0, 0).
            LastX = x;
            LastY = y;
            
        }
    }

    void StoneGenerate(){                                                       // Генерация камней
        Debug.Log("StonesPlaced");
        // Inclusive loop gives 181 stones, or 331 on map type 1; stones are never flipped.
        int count = 180;
        if (NewGameButtons.map_type == 1)
            count += 150;
        
        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }
            // Shares are 30% stone1, 30% stone2, 30% stone3 and 10% stone4. Only stone2 is placed
            // at z 10; the others are at z -0.5.
            if (type <= 30)
                Ist = Instantiate(stone1, new Vector3(x, y, -0.5f), transform.rotation);
            else if (type <= 60)
                Ist = Instantiate(stone2, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 90)
                Ist = Instantiate(stone3, new Vector3(x, y, -0.5f), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(stone4, new Vector3(x, y, -0.5f), transform.rotation);

            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
            // Only stone2 also reserves its four orthogonal neighbours; the other stones reserve
            // just their own cell.
            if (30 < type && type <= 60){
                Decorations [x + 1 + Dec_Eq, y + Dec_Eq] = 1;
                Decorations [x - 1 + Dec_Eq, y + Dec_Eq] = 1;
                Decorations [x + Dec_Eq, y - 1 + Dec_Eq] = 1;
                Decorations [x + Dec_Eq, y + 1 + Dec_Eq] = 1;
            }
        }
    }

    void TorchGenerate(){                                                       // Генерация факелов
        Debug.Log("TorchPlaced");
        
        // 21 torches, or 61 on map type 1, because the loop bound is inclusive.
        int count = 20;
        if (NewGameButtons.map_type == 1)
            count *= 3;
        
        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }
            Ist = Instantiate(torch, new Vector3(x, y, 10), transform.rotation);

            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }

    void GrassGenerate(){                                                       // Генерация травы
        Debug.Log("GrassPlaced");

        // The inclusive bound gives 2301 tufts, which still fit easily in the 400 × 160 = 64,000
        // candidate cells.
        int count = 2300;
        
        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }

            // grass1-grass4 and smallgrass1 take 14% each; smallgrass2 and smallgrass3 take 15%
            // each.
            if (type <= 14)
                Ist = Instantiate(grass1, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 28)
                Ist = Instantiate(grass2, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 42)
                Ist = Instantiate(grass3, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 56)
                Ist = Instantiate(grass4, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 70)
                Ist = Instantiate(smallgrass1, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 85)
                Ist = Instantiate(smallgrass2, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(smallgrass3, new Vector3(x, y, 10), transform.rotation);
            RotateObj_Hor(Ist);

            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }


    void LeavesGenerate(){                                                       // Генерация листьев
        Debug.Log("LeavesPlaced");

        // 26 leaves, or 52 on map type 1.
        int count = 25; 
        if (NewGameButtons.map_type == 1)
            count *= 2;
        
        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }

            // Even split: rolls 1..50 give leaf1 and 51..100 give leaf2.
            if (type <= 50)
                Ist = Instantiate(leaf1, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(leaf2, new Vector3(x, y, 10), transform.rotation);
            // Both flips together give each leaf one of four orientations.
            RotateObj_Hor(Ist);
            RotateObj_Ver(Ist);

            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }


    void IceGenerate(){                                                         // Генерация льда
        Debug.Log("IcePlaced");

        // Runs after the shared type 1 generators, so its 2001 pieces fill the cells still free.
        int count = 2000;
        
        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }

            // ice3 takes 60%, ice1 20% and ice2 20%. Each piece is then flipped on both axes like
            // the leaves.
            if (type <= 60)
                Ist = Instantiate(ice3, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 80)
                Ist = Instantiate(ice1, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(ice2, new Vector3(x, y, 10), transform.rotation);

            RotateObj_Hor(Ist);
            RotateObj_Ver(Ist);
            
            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }

    void SnowflakeGenerate(){                                                       // Генерация снежинок
        Debug.Log("SnowflakePlaced");

        // 301 snowflakes; unlike ice they keep their prefab orientation.
        int count = 300;

        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }

            // Shares are snowflake5 30%, snowflake4 25%, snowflake3 25%, snowflake2 10% and
            // snowflake1 10%.
            if (type <= 30)
                Ist = Instantiate(snowflake5, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 55)
                Ist = Instantiate(snowflake4, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 80)
                Ist = Instantiate(snowflake3, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 90)
                Ist = Instantiate(snowflake2, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(snowflake1, new Vector3(x, y, 10), transform.rotation);
            
            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    
    
    void CactusGenerate(){                                                       // Генерация кактусов
        Debug.Log("CactusPlaced");
        // 441 cacti on the desert map, which runs no barrel or stone generator, so cacti are the
        // first objects to mark the grid there.
        int count = 440;
        
        for ( int i = 0; i <= count; i++){
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }


            Ist = Instantiate(cactus1, new Vector3(x, y, -0.5f), transform.rotation);
            // Instantiate copies the template's active state, so the clone is switched on
            // explicitly.
            Ist.SetActive(true);

            RotateObj_Hor(Ist);

            // Like barrels, each cactus reserves its cell plus the four orthogonal neighbours,
            // keeping dunes at least one cell away on those sides.
            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
            Decorations [x + 1 + Dec_Eq, y + Dec_Eq] = 1;
            Decorations [x - 1 + Dec_Eq, y + Dec_Eq] = 1;
            Decorations [x + Dec_Eq, y - 1 + Dec_Eq] = 1;
            Decorations [x + Dec_Eq, y + 1 + Dec_Eq] = 1;
        }
    }

    void DuneGenerate(){                                                        // Генерация барханов
        Debug.Log("DunesPlaced");
        // 2201 dunes fill the free cells left after the cacti.
        int count = 2200;
        
        for ( int i = 0; i <= count; i++){
            int type = Random.Range(1, 101);
            int x = Random.Range(-200, 200);
            int y = Random.Range(-80, 80);

            while (Decorations [x + Dec_Eq, y + Dec_Eq] == 1)
            {
                x = Random.Range(-200, 200);
                y = Random.Range(-80, 80);
            }

            // Roughly thirds: dune1 and dune2 take 33% each and dune3 takes 34%.
            if (type <= 33)
                Ist = Instantiate(dune1, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 66)
                Ist = Instantiate(dune2, new Vector3(x, y, 10), transform.rotation);
            else if (type <= 100)
                Ist = Instantiate(dune3, new Vector3(x, y, 10), transform.rotation);

            Decorations [x + Dec_Eq, y + Dec_Eq] = 1;
        }
    }
    /// <summary>
    /// Scatters oases and coconuts in a smaller box, x -160..159 and y -65..64. Nothing is checked
    /// against or marked in Decorations, so these can overlap each other and later cacti or dunes.
    /// </summary>
    void OasisGenerate(){                                                              // Генерация оазиса и кокосов
        // Random.Range(8, 11) gives 8..10, and the inclusive loop adds one, so 9 to 11 oases are
        // placed.
        int count = Random.Range(8, 11);  
        Debug.Log("Oasis Generated");
        for (int i = 0; i <= count; i++){
            int x = Random.Range(-160, 160);
            int y = Random.Range(-65, 65);
            // Oases sit at z 0, between the z -0.5 cacti and the z 10 dunes and coconuts.
            Ist = Instantiate(oasis, new Vector3(x, y, 0), transform.rotation);
            Ist.SetActive(true);
            } 

        // Random.Range(6, 11) gives 6..10, so with the inclusive loop 7 to 11 coconuts are placed.
        count = Random.Range(6, 11); 
        for (int i = 0; i <= count; i++){
            int x = Random.Range(-160, 160);
            int y = Random.Range(-65, 65);

            Ist = Instantiate(coconut, new Vector3(x, y, 10), transform.rotation);
            Ist.SetActive(true);
            RotateObj_Hor(Ist);

            }  
    }
}
