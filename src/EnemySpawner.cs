using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class EnemySpawner : MonoBehaviour
{
    //==================================================================================================================
    // Set new waves here
    //
    // Wave 0 is floating in the air, typically nothing is waiting for you here except the teleport mouse
    // Then add spawn waves starting from 1
    //
    // if (enemywave == 1) -- means spawn a single enemy
    //{
    //   mouseActive = true; -- (0 == false)
    //   pos = GameObject.Find("SpawnPoint0").transform.position; // grab one of the spawn points
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity); // Create an instance of the enemy prefab at the spawn gate
    // }
    //
    // else if (enemywave == 2) -- means 2 (or more) enemies
    // {
    //   mouseActive = false; // Nope, no flying mouse for you today
    //   pos = GameObject.Find("SpawnPoint0").transform.position; // Spawn at the first spot
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
    //   pos = GameObject.Find("SpawnPoint1").transform.position; // Then spawn at the second
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
    // }
    // else if (enemywave == 3)
    // {
    //   pos = GameObject.Find("SpawnPoint0").transform.position; 
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
    //   yield(0.5 seconds);
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
    //   yield(0.5 seconds);
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
    //   yield(0.5 seconds);
    //   enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
    // }
    //
    // Etc, just mix this up
    // ==================================================================================================================

    public Transform enemyprefab;
    public Transform mouseprefab;
    private int spawntime = 700;
    private int spawntimer = 150;
    private int numberofenemies = 1;
    private int waves;
    private Vector3 pos;
    private Object enemy;
    private Object mouse;
    private Vector3 mousePos;
    private int mouseSpawnTime = 3000;
    private int mouseSpawnTimer = 3000;
    private int mouseSpawnDifferential = 250;
    private bool mouseActive;
    private object spawnGate;
    private int tutorialState;
    private int enemywave;
    
    public virtual void Update()
    {
        if ( GameObject.Find("Player").GetComponent<Game>().gamestate == 1 )
        {
          if ((enemywave == 0) || (enemywave == 1))
          {
            mouseActive = true; // Give a chance for player to get the flying mouse after 2nd wave
            if ( GameObject.Find("Player").GetComponent<PlayerController>().score == 1 )
            {
              mouseActive = false;
              // Started by name, so renaming SpawnWave breaks this silently at runtime.
              GameObject.Find("Player").GetComponent<EnemySpawner>().StartCoroutine("SpawnWave", 2);
            }
          }
         
          // This is true on every frame while the score is 3; the wave guard starts wave 3 only
          // once.
          if ( GameObject.Find("Player").GetComponent<PlayerController>().score == 3 )
            StartCoroutine(SpawnWave(3));
          
          // From wave 3 on, the next wave starts as soon as no object tagged Enemy is left,
          // whatever the score.
          if (enemywave > 2)
          {
             bool noEnemiesLeft = true; //check for outstanding enemies
             // Any tagged enemy still alive clears the flag, so the next wave waits for it.
             foreach( GameObject enemyObject in GameObject.FindGameObjectsWithTag("Enemy"))
                    noEnemiesLeft = false;
             if(noEnemiesLeft)
                StartCoroutine(SpawnWave((enemywave + 1)));
          }
        
          if(!mouseActive)
          {
            // Counts frames, not seconds, so the delay depends on frame rate: 3000 frames is about
            // 50 s at 60 fps. It runs only while no pickup is active.
            mouseSpawnTimer--;
            if(mouseSpawnTimer < 1)
            {
                mouseActive = true;
                mouseSpawnTimer = mouseSpawnTime;
                // The random point is flattened onto the ground plane and turned into a unit
                // direction. Scaled by 15 and lifted by 0.3, it places the pickup on a ring of
                // radius 15 round the origin.
                mousePos = Random.insideUnitSphere;
                mousePos.y = 0;
                mousePos.Normalize();
                mouse = Instantiate(mouseprefab,mousePos*15 + new Vector3(0,0.3f,0), Quaternion.identity);
            }
          }
        }
        
    }

    public virtual IEnumerator SpawnWave(object wavenumber)
    {
      // Setting a wave is only allowed upward. Update asks for waves every frame while the score
      // or the clear arena allows it, so this check is what makes each wave spawn once.
      if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(wavenumber) > enemywave)
      {
        // This is stored before the first yield, so coroutines started in later frames, while this
        // one is still spawning, fail the check above.
        enemywave = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(wavenumber);
        
        if (enemywave == 0)
        {
          mouseActive = true; //tutorial, no enemies, just the teleport mouse
        }
        else if (enemywave == 1)
        {
          mouseActive = true;
          pos = GameObject.Find("SpawnPoint0").transform.position; // spawn a single enemy
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
        }
        else if (enemywave == 2)
        {
          // Turning the pickup off here starts the countdown in Update.
          mouseActive = false;
          pos = GameObject.Find("SpawnPoint0").transform.position;
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
          pos = GameObject.Find("SpawnPoint1").transform.position;
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
        }
        else if (enemywave == 3)
        {
          pos = GameObject.Find("SpawnPoint0").transform.position;
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
           yield return new WaitForSeconds(0.5f);
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
          yield return new WaitForSeconds(0.5f);
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
          yield return new WaitForSeconds(0.5f);
          enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
        }
        else if (enemywave == 8)
        {
          pos = GameObject.Find("SpawnPoint0").transform.position;
          for(var i=0;i<8;i++)
          {
              enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
              (enemy as Transform).GetComponent<EnemyController>().SetType(1);
              yield return new WaitForSeconds(0.5f);
          }
        }
        else if (enemywave == 12) 
        {
          pos = GameObject.Find("SpawnPoint0").transform.position;
          for(var i=0;i<8;i++)
          {
              enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
              (enemy as Transform).GetComponent<EnemyController>().SetType(2);
              yield return new WaitForSeconds(0.4f);
          }
        }
        else // Standard pattern, spawns a random wave at a random spawn point every X seconds
        {
          // Wave n spawns 2n enemies, one every 0.5 s; for example, wave 4 spawns 8 over 4 s.
          var numenemies = enemywave*2;
          for(var i=0;i<numenemies;i++)
          {
              SpawnRandom();
              yield return new WaitForSeconds(0.5f);
          }
        }
      }
    }
    
    public virtual void SpawnRandom()
    {
        // The integer upper bound is exclusive, giving 0..4, one value per gate.
        var r = Random.Range(0,5);
        Vector3 pos;
        if(r==0)
            pos = GameObject.Find("SpawnPoint0").transform.position;
        else if (r==1)
            pos = GameObject.Find("SpawnPoint1").transform.position;
        else if (r==2)
            pos = GameObject.Find("SpawnPoint2").transform.position;
        else if (r==3)
            pos = GameObject.Find("SpawnPoint3").transform.position;
        else
            pos = GameObject.Find("SpawnPoint4").transform.position;
        var enemyType =0; // Type of enemies to spawn, 0=common enemy, 1=blob, 2=blue floater
        if (enemywave > 12)
            enemyType = Random.Range(-1,3);
        else if (enemywave > 8)
            enemyType = Random.Range(-1,2);
        if (enemyType==-1)
           enemyType=0;
        enemy = Instantiate(enemyprefab, pos, Quaternion.identity);
        (enemy as Transform).GetComponent<EnemyController>().SetType(enemyType);
    }
}
