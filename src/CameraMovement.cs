/*
 * Vertical follow camera for the scene named GameScene: it snaps just above the PlayerMovement
 * singleton, then eases upward each frame while the player climbs past it. Update only ever moves
 * it up. Its first position is kept so GameManager can put it back on respawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;

public class CameraMovement : MMSingleton<CameraMovement>
{
    public GameObject _player;
    public float offset = 1;
    public Vector3 startLocation;

    void Start()
    {
        startLocation = transform.position;
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            _player = MMSingleton<PlayerMovement>.Instance.gameObject;
            transform.position = new Vector3(0, _player.transform.position.y + offset, -10);
        }
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            return;
        }

        // With offset 1 and the player at y 5, the target is 6; a camera at 4 covers a
        // deltaTime*1.5 share of the gap each frame.
        if (_player.transform.position.y + offset > transform.position.y)
        { 
            Vector3 newPosition = new Vector3(0, _player.transform.position.y + offset, -10);
            Vector3 currentPosition = new Vector3(0, gameObject.transform.position.y, -10);

            transform.position = Vector3.Lerp(currentPosition, newPosition, Time.deltaTime * 1.5f);
        }


    }

    void OnLevelWasLoaded(int level) 
    {
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            _player = MMSingleton<PlayerMovement>.Instance.gameObject;
            transform.position = new Vector3(0, _player.transform.position.y + offset, -10);
        }
    }
}
