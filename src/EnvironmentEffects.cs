/*
 * Spawns clouds, balloons and hot-air balloons at random intervals, using random prefabs and spawn
 * points, and gives each one a random AutoMove speed. Each is destroyed after it passes an exit
 * line. Clouds always spawn, while balloons and hot-air balloons spawn only when IsGame is false.
 * Each timer counts down every frame and, once it drops below zero, is reset to a random value
 * within its Vector2 range, with x as the minimum and y as the maximum.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentEffects : MonoBehaviour
{
  
    public List<Transform> CloudSpawns, BalloonSpawns, HotAirBalloonSpawns;
    public Transform CloudExit,BalloonExit;
    public List<GameObject> Balloons, HotAirBalloons, Clouds;
    public Vector2 BalloonSpeed, HotAirBalloonSpeed, CloudSpeed;
    public Vector2 BalloonSpawnTime, HotAirBalloonSpawnTime, CloudSpawnTime;
    public bool IsGame;

    private float _time_balloon, _time_hotairballoon, _time_cloud;
    private List<GameObject> _spawnedballoons;
    private List<GameObject> _spawnnedclouds;
    // Start is called before the first frame update
    void Start()
    {
        // The timers start at zero, so the first Update spawns immediately.
        _time_balloon = 0f;
        _time_hotairballoon = 0f;
        _time_cloud = 0f;

        _spawnedballoons = new List<GameObject>();
        _spawnnedclouds = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        _time_cloud -= Time.deltaTime;
        if(_time_cloud<0)
        {
            _time_cloud = Random.Range(CloudSpawnTime.x, CloudSpawnTime.y);
            // Instantiating with a parent transform places the object at the spawn point as that
            // point's child.
            var cloud = Instantiate(Clouds[Random.Range(0,Clouds.Count)], CloudSpawns[Random.Range(0,CloudSpawns.Count)]);
            cloud.GetComponent<AutoMove>().Speed = Random.Range(CloudSpeed.x, CloudSpeed.y);
            _spawnnedclouds.Add(cloud);
        }
        // A cloud leaves once its x passes left of CloudExit. The loop ends with break after the
        // removal because continuing would invalidate the enumerator, so at most one cloud is
        // removed per frame.
        foreach (var cloud in _spawnnedclouds)
        {
            if (cloud.transform.position.x < CloudExit.position.x)
            {
                _spawnnedclouds.Remove(cloud);
                Destroy(cloud, 0.2f);
                break;
            }
        }

        if (IsGame == false)
        {
            UpdateEnvironmentEffects();
        }
   
    }

    private void UpdateEnvironmentEffects()
    {
        _time_hotairballoon -= Time.deltaTime;
        if (_time_hotairballoon < 0)
        {
            _time_hotairballoon = Random.Range(HotAirBalloonSpawnTime.x, HotAirBalloonSpawnTime.y);
            var hotairballoon = Instantiate(HotAirBalloons[Random.Range(0, HotAirBalloons.Count)], HotAirBalloonSpawns[Random.Range(0, HotAirBalloonSpawns.Count)]);
            hotairballoon.GetComponent<AutoMove>().Speed = Random.Range(HotAirBalloonSpeed.x, HotAirBalloonSpeed.y);
            _spawnedballoons.Add(hotairballoon);
        }

        _time_balloon -= Time.deltaTime;
        if (_time_balloon < 0)
        {
            _time_balloon = Random.Range(BalloonSpawnTime.x, BalloonSpawnTime.y);
            var balloon = Instantiate(Balloons[Random.Range(0, Balloons.Count)], BalloonSpawns[Random.Range(0, BalloonSpawns.Count)]);
            balloon.GetComponent<AutoMove>().Speed = Random.Range(BalloonSpeed.x, BalloonSpeed.y);
            _spawnedballoons.Add(balloon);
        }
   

        // Balloons of both kinds leave once they rise above BalloonExit, and as with clouds, at
        // most one is removed per frame.
        foreach (var balloon in _spawnedballoons)
        {
            if (balloon.transform.position.y > BalloonExit.position.y)
            {
                _spawnedballoons.Remove(balloon);
                Destroy(balloon,0.2f);
                break;
            }

        }
    }
}
