/*
 * Runs the tutorial as a chain of steps. Each step sets currentPhase, the instruction text and
 * buttonEvent.functionName, which names the method the panel button will invoke next. SavePig,
 * KillPig, SlayWolf and MissWolf arrive as game events and move the chain forward or into a
 * failure step, which shows an error and sets the button to replay the same spawn. The order is
 * welcome, movement with a four-second wait, dodging a pig, killing a wolf, trapping two wolves,
 * and finally loading the arcade level.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
    public enum ETutorialPhase { ID_WELCOME, ID_MOVEMENT, ID_DODGE_PIG, ID_DODGE_PIG_FAIL,
                    ID_KILL_WOLF, ID_KILL_WOLF_FAIL, ID_TRAP, ID_TRAP_FAIL, ID_DONE }

    public GameObject tutorialPanel;
    public UILabel instructions;
    public UIButtonMessage buttonEvent;
    public GameObject loadingScreen;
    public CreatureEmitter spawner;

    /// <summary>
    /// Only SlayWolf and MissWolf look at the phase; SavePig and KillPig act whatever it is.
    /// </summary>
    public ETutorialPhase currentPhase;

    /// <summary>
    /// Wolves slain in the current try of the trap step; each try starts again from zero.
    /// </summary>
    int trapWolf = 0;

	// Use this for initialization
	void Start () {
        currentPhase = ETutorialPhase.ID_WELCOME;
        tutorialPanel.SetActive(true);
        instructions.text = "Welcome to Hogs n Dogs.\nThis tutorial will teach you everything you need to know to become a pig-saving, wolf-slaying hero.";
        // Steps are linked only by these method-name strings, so renaming a step method breaks the
        // chain unless every string that names it is changed too.
        buttonEvent.functionName = "Instruct_Movement";
	}

    void Hide_Tutorial()
    {
        tutorialPanel.SetActive(false);
    }

    void Show_Tutorial()
    {
        tutorialPanel.SetActive(true);
    }

    void Instruct_Movement() 
    {
        currentPhase = ETutorialPhase.ID_MOVEMENT;
        instructions.text = "See the big saw down here? Touch and hold on either side of it to move it. Give it a go.";
        buttonEvent.functionName = "Wait_Movement";
    }

    void Instruct_Piggie_Dodge()
    {
        currentPhase = ETutorialPhase.ID_DODGE_PIG;
        instructions.text = "Great job.\nA piggie is approahing. It is a good piggie. Try not to kill it.";
        buttonEvent.functionName = "Spawn_Piggie";
        // The panel was hidden during the movement wait, so it is shown again here.
        Show_Tutorial();
    }

    void Instruct_Trap()
    {
        currentPhase = ETutorialPhase.ID_TRAP;
        instructions.text = "The next two wolves are a bit harder to stop.\nDouble-tap on the ground to place a trap.";
        buttonEvent.functionName = "Spawn_Wolf_Double";
        Show_Tutorial();
    }

    void Spawn_Piggie()
    {
        Hide_Tutorial();
        spawner.EmitPig();
    }

    void Spawn_Wolf()
    {
        Hide_Tutorial();
        spawner.EmitWolf(-1);
    }

    void Spawn_Wolf_Double()
    {
        // Reset on every try, so a retry needs two slays again.
        trapWolf = 0;
        Hide_Tutorial();
        spawner.EmitWolf(0);
        spawner.EmitWolf(10);
    }

    void Show_Radnom_Pig_Kill_Error()
    {
        currentPhase = ETutorialPhase.ID_DODGE_PIG_FAIL;
        string[] errors = {
                               "You had one job...\nTry again.",
                               "Okay let's try that again.",
                               "I'm guessing you're not vegan. Try again."
        };
        // Next's upper bound is exclusive, so the index is 0, 1 or 2.
        instructions.text = errors[new System.Random().Next(0, errors.Length)];
        buttonEvent.functionName = "Spawn_Piggie";
        Show_Tutorial();
    }

    void Show_Radnom_Wolf_Kill_Error()
    {
        currentPhase = ETutorialPhase.ID_KILL_WOLF_FAIL;
        string[] errors = {
                               "It's an evil wolf with evil plans. Try to get it this time."
        };
        // The list has a single entry, so index 0 is always chosen.
        instructions.text = errors[new System.Random().Next(0, errors.Length)];
        buttonEvent.functionName = "Spawn_Wolf";
        Show_Tutorial();
    }

    void Show_Radnom_Trap_Error()
    {
        currentPhase = ETutorialPhase.ID_TRAP_FAIL;
        string[] errors = {
                               "Try to place a few traps to stop all the wolves."
        };
        instructions.text = errors[new System.Random().Next(0, errors.Length)];
        buttonEvent.functionName = "Spawn_Wolf_Double";
        Show_Tutorial();
    }

    void Instruct_Kill_Wolf()
    {
        currentPhase = ETutorialPhase.ID_KILL_WOLF;
        instructions.text = "The pig got away but it's not safe yet.\nStop that hungry wolf!";
        buttonEvent.functionName = "Spawn_Wolf";
        Show_Tutorial();
    }


    void Instruct_Final()
    {
        // A later SlayWolf or MissWolf leaves the final step as it is.
        currentPhase = ETutorialPhase.ID_DONE; 
        instructions.text = "Looks like you're ready for duty. Good luck!";
        buttonEvent.functionName = "StartLoadingArcade";
        Show_Tutorial();
    }

    void Wait_Movement()
    {
        Hide_Tutorial();

        // Started by name; after four seconds it moves on to the pig step.
        StartCoroutine("WaitRoutine");
    }

    private IEnumerator WaitRoutine()
    {
        yield return new WaitForSeconds(4);
        Instruct_Piggie_Dodge();
    }

    /// <summary>
    /// Any rescue moves on to the wolf step.
    /// </summary>
    void SavePig()
    {
        Instruct_Kill_Wolf();
    }

    void KillPig()
    {
        Show_Radnom_Pig_Kill_Error();
    }

    void SlayWolf()
    {
        // In the trap phases a slay only counts toward the two wolves, so the step stays the same
        // until the second one falls.
        if(currentPhase == ETutorialPhase.ID_KILL_WOLF || currentPhase == ETutorialPhase.ID_KILL_WOLF_FAIL)
        {
            Instruct_Trap();
        }

        else if(currentPhase== ETutorialPhase.ID_TRAP || currentPhase == ETutorialPhase.ID_TRAP_FAIL)
        {
            trapWolf++;

            // When both wolves are slain the second slay opens the final step. If one escapes,
            // MissWolf shows the trap error, and the replay resets the count.
            if (trapWolf >= 2)
            {
                Instruct_Final();
            }
        }
    }

    void MissWolf()
    {
        if(currentPhase== ETutorialPhase.ID_KILL_WOLF || currentPhase == ETutorialPhase.ID_KILL_WOLF_FAIL)
        {
            Show_Radnom_Wolf_Kill_Error();
        }

        else if(currentPhase == ETutorialPhase.ID_TRAP || currentPhase == ETutorialPhase.ID_TRAP_FAIL)
        {
            Show_Radnom_Trap_Error();
        }
    }

    void StartLoadingArcade()
    {
        // timeScale carries over between scene loads, so it is set to 1 here before the arcade
        // scene starts.
        Time.timeScale = 1;
        // Fades the loading screen's alpha to 1 over one second, then calls FinishLoadingArcade on
        // this object by name.
        TweenAlpha tween = TweenAlpha.Begin(loadingScreen, 1.0f, 1.0f);
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "FinishLoadingArcade";
    }

    void FinishLoadingArcade()
    {
        Application.LoadLevel("Level1");
    }

    /// <summary>
    /// Uses the same fade, but its finish handler reloads the current scene.
    /// </summary>
    void Restart()
    {
        TweenAlpha tween = TweenAlpha.Begin(loadingScreen, 1.0f, 1.0f);
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "CompleteRestart";
    }

    void CompleteRestart()
    {
        Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
    }

}
