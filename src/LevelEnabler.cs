/*
 * On startup, flags the game as started on the shared GameManager singleton and sets its
 * LevelThreshold from a fixed per-level value for levels 1 through 10.
 */
using UnityEngine;
public class LevelEnabler : MonoBehaviour
{
      void Start()
    {
        // This is set before the level check, so it becomes true whatever currentLevel holds.
        GameManager.Instance.isGameStart = true;
        // A level outside 1 to 10 matches no branch, so LevelThreshold keeps whatever value it
        // already had.
        if (GameManager.Instance.currentLevel == 1)
        {
            GameManager.Instance.LevelThreshold = 1;
        }
        else if (GameManager.Instance.currentLevel == 2)
        {
            GameManager.Instance.LevelThreshold = 2;
        }
        else if (GameManager.Instance.currentLevel == 3)
        {
            GameManager.Instance.LevelThreshold = 5;
        }
        else if (GameManager.Instance.currentLevel == 4)
        {
            GameManager.Instance.LevelThreshold = 5;
        }
        else if (GameManager.Instance.currentLevel == 5)
        {
            GameManager.Instance.LevelThreshold = 5;
        }
        else if (GameManager.Instance.currentLevel == 6)
        {
            // Levels 6 and 7 get 8, while levels 3 to 5 and 8 to 10 get 5.
            GameManager.Instance.LevelThreshold = 8;
        }
        else if (GameManager.Instance.currentLevel == 7)
        {
            GameManager.Instance.LevelThreshold = 8;
        }
        else if (GameManager.Instance.currentLevel == 8)
        {
            GameManager.Instance.LevelThreshold = 5;
        }
        else if (GameManager.Instance.currentLevel == 9)
        {
            GameManager.Instance.LevelThreshold = 5;
        }
        else if (GameManager.Instance.currentLevel == 10)
        {
            GameManager.Instance.LevelThreshold = 5;
        }

    }
}
