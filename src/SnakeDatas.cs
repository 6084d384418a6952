/*
 * Constructing it loads the snake set prefab and 32 head prefabs and 32 body prefabs from
 * Resources. They are stored by index and shared through ManageTemplate<SnakeDatas>.Instance.
 */
using UnityEngine;

public class SnakeDatas : ManageTemplate<SnakeDatas>
{
    const int maximum = 32;
    string fileName;
    public Transform snakeSets = Resources.Load<Transform>("Prefabs/Snake/Snake");
    public Transform[] snakeHeads = new Transform[maximum];
    public Transform[] snakeBodys = new Transform[maximum];

    public SnakeDatas()
    {
        fileName = string.Empty;

        for (int i = 0; i < maximum; ++i)
        {
            // Builds a three-digit number counted from 1: i=8 gives "009", i=9 gives "010" and
            // i=31 gives "032". Resources.Load returns null for a missing asset, which leaves a
            // null entry.
            if (i > 8)
                fileName = "0" + (i + 1).ToString();
            else
                fileName = "00" + (i + 1).ToString();

            snakeHeads[i] = Resources.Load<Transform>("Prefabs/Snake/head" + fileName);
            snakeBodys[i] = Resources.Load<Transform>("Prefabs/Snake/body" + fileName);
        }
    }
}
