/*
 * Plays an audio drill: an intro clip, a random starting face of a cube, then ten to fifteen
 * random turns, each announced and applied to the tracked face. The three coroutines run in a
 * chain, each starting the next once its clip ends plus a pause, and all share the position field
 * that the turn methods rewrite. After the last turn the final face goes to CubeMaster.instance,
 * the answer canvas is spawned and this object destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class CubeGenerator : MonoBehaviour
{
    public GameObject answerCanvas;
    public AudioClip[] audioFiles;
    public AudioMixerGroup output;

    private int rndDirection;
    private int position;
    private int number_of_rotation;

    void Start()
    {
        // Random.Range with ints excludes the upper bound, so 10 to 15 turns are played.
        number_of_rotation = Random.Range(10, 16);
        StartCoroutine(initialPosition());
    }

    IEnumerator initialPosition()
    {
        AudioSource initSound = gameObject.AddComponent<AudioSource>();

        initSound.clip = audioFiles[0];
        initSound.outputAudioMixerGroup = output;
        initSound.Play();
        // Each step adds its own AudioSource and removes it once its clip has played.
        Destroy(initSound, initSound.clip.length);

        yield return new WaitForSeconds(initSound.clip.length + 0.5f);
        StartCoroutine(firstPosition());
    }

    IEnumerator firstPosition()
    {
        AudioSource mySound = gameObject.AddComponent<AudioSource>();

        // Faces run 1 to 6 and the same number picks the clip that announces the face, so
        // audioFiles needs at least seven entries.
        position = Random.Range(1, 7);

        mySound.clip = audioFiles[position];
        mySound.outputAudioMixerGroup = output;
        mySound.Play();
        Destroy(mySound, mySound.clip.length);

        Debug.Log("Position: " + position);
        yield return new WaitForSeconds(mySound.clip.length + 0.8f);
        StartCoroutine(generateDirection());
    }

    IEnumerator generateDirection()
    {
        int prevDirection = 0;
        int prevCounter = 0;

        for (int i = 0; i < number_of_rotation; i++)
        {
            AudioSource mySound = gameObject.AddComponent<AudioSource>();

            // A draw equal to the previous direction increments prevCounter and is kept while the
            // count is below three; once the count reaches three, the loop redraws until a
            // different direction comes up.
            do
            {
                rndDirection = Random.Range(3, 7);
                if (rndDirection != prevDirection)
                {
                    break;
                }
                prevCounter++;
            } while (prevCounter >= 3);

            prevDirection = rndDirection;
            if (prevCounter == 3)
            {
                prevCounter = 0;
            }

            mySound.clip = audioFiles[rndDirection];
            mySound.outputAudioMixerGroup = output;
            mySound.Play();
            Debug.Log("Direction: " + rndDirection);

            // Clip indexes 3 to 6 stand for left, right, back and front; for example, face 1
            // turned front gives 6, front again gives 2, then left gives 4.
            if (rndDirection == 3)
            {
                turnLeft();
            }
            else if (rndDirection == 4)
            {
                turnRight();
            }
            else if (rndDirection == 6)
            {
                turnFront();
            }
            else if (rndDirection == 5)
            {
                turnBack();
            }

            Destroy(mySound, mySound.clip.length);
            Debug.Log("Position: " + position);
            // CubeMaster.instance must already be set, because its speed adds the pause after each
            // turn.
            yield return new WaitForSeconds(mySound.clip.length + CubeMaster.instance.speed);
        }

        // Stores the final face on CubeMaster before the answer canvas appears.
        CubeMaster.instance.position = position;
        Instantiate(answerCanvas);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Left cycles 1, 3, 2, 4 and leaves faces 5 and 6 unchanged; turnRight walks the same cycle in
    /// reverse.
    /// </summary>
    void turnLeft()
    {
        if (position == 1)
        {
            position = 3;
        }
        else if (position == 3)
        {
            position = 2;
        }
        else if (position == 2)
        {
            position = 4;
        }
        else if (position == 4)
        {
            position = 1;
        }
    }

    void turnRight()
    {
        if (position == 1)
        {
            position = 4;
        }
        else if (position == 4)
        {
            position = 2;
        }
        else if (position == 2)
        {
            position = 3;
        }
        else if (position == 3)
        {
            position = 1;
        }
    }

    /// <summary>
    /// Front and back cycle 1, 6, 2, 5 in opposite directions and leave faces 3 and 4 unchanged.
    /// </summary>
    void turnFront()
    {
        if (position == 1)
        {
            position = 6;
        }
        else if (position == 6)
        {
            position = 2;
        }
        else if (position == 2)
        {
            position = 5;
        }
        else if (position == 5)
        {
            position = 1;
        }
    }

    void turnBack()
    {
        if (position == 1)
        {
            position = 5;
        }
        else if (position == 5)
        {
            position = 2;
        }
        else if (position == 2)
        {
            position = 6;
        }
        else if (position == 6)
        {
            position = 1;
        }
    }
}
