/*
 * Fades a full-screen image to switch scenes, driven by a state machine in Update. The start state
 * fades the image to clear, then switches to none. The refresh, nextLevel and loadLevel states
 * fade to black; once alpha reaches 0.95 they load the current, next or given level and switch to
 * none. RefreshLevel and NextLevel only set the state, and LoadLevel also stores the level number,
 * so the fade happens over the following frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    public float fadeSpeed = 1.5f;
    public bool sceneStarting = true;
    public States state;
    public bool endSceneActivator;
    public Image img;
    public bool debug;
    private int levelInt;


    private void Awake()
    {
        state = States.start;
        endSceneActivator = false;
    }

    void Update()
    {
        switch (state)
        {
            case States.start:
                {
                    StartScene();
                    break;
                }
            case States.refresh:
                {
                    EndScene(true);
                    break;
                }
            case States.nextLevel:
                {
                    EndScene(false);
                    break;
                }
            case States.loadLevel:
                {
                    // LoadLevel is called once from outside to begin, then again each frame from
                    // here with the stored levelInt until the load happens.
                    LoadLevel(levelInt);
                    break;
                }
            case States.none:
                {
                    break;
                }
        }
        IfDebug();       
    }

    public void LoadLevel(int levelNumber)
    {
        state = States.loadLevel;
        levelInt = levelNumber;
        img.enabled = true;
        FadeToBlack();
        if (img.color.a >= 0.95f)
        {
            img.color = Color.black;
            Application.LoadLevel(levelInt);
            state = States.none;
        }
    }

    public void RefreshLevel()
    {
        state = States.refresh;
    }

    public void NextLevel()
    {
        state = States.nextLevel;
    }

    private void IfDebug()
    {
        if (debug)
        {
            Debug.Log(state.ToString());
        }
    }

    void FadeToClear()
    {
        // A Lerp by fadeSpeed*deltaTime only nears clear and never reaches it, hence the 0.05
        // alpha cutoff in StartScene; at 1.5 and 60 fps each frame removes 2.5% of the remaining
        // alpha.
        img.color = Color.Lerp(img.color, Color.clear, fadeSpeed * Time.deltaTime);
    }

    void FadeToBlack()
    {
        img.color = Color.Lerp(img.color, Color.black, fadeSpeed * Time.deltaTime);
    }

    public void StartScene()
    {
        FadeToClear();
        if (img.color.a <= 0.05f)
        {
            img.color = Color.clear;
            img.enabled = false;
            sceneStarting = false;
            state = States.none;
        }
    }

    public void EndGame()
    {
        img.enabled = true;
        img.color = Color.black;
        // Loads the scene named MainMenu at once, with no fade.
        Application.LoadLevel("MainMenu");
        state = States.none;
    }

    public void EndScene(bool isNeedReload)
    {
        img.enabled = true;
        FadeToBlack();
        if (img.color.a >= 0.95f)
        {
            if (isNeedReload)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            state = States.none;
        }
    }
}
