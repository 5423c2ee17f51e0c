/*
 * Runs the pouring puzzle. Start reads the level chosen in LevelParams, builds its jars and starts
 * the tutorial hint. On each drop, the jar pours into the first other jar that it overlaps and
 * that accepts liquid. The pour then advances the tutorial or abandons it, and the manager checks
 * whether any jar has reached the win state. tutorialMoveIndex set to -1 means the tutorial was
 * abandoned; any pick or pour that leaves the scripted steps destroys the hint for the rest of the
 * attempt.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

[RequireComponent(typeof(TransfusionGenerator))]
public class TransfusionManager : MonoBehaviour
{
    public BasicLevelInterface controller;
    public List<Jar> jars;
    public AudioClip pouringAudioClip;
    public DraggingHint draggingHintPrefab;

    private TransfusionGenerator.LevelInfo level;

    private DraggingHint draggingHint;
    private int tutorialMoveIndex;

    public void OnJarPicked(Jar jar)
    {
        OnShowHint(false);

        // The bounds check also covers a tutorial that was abandoned (-1) or finished (index past
        // the last move).
        if (!level.isTutorial || tutorialMoveIndex < 0 || tutorialMoveIndex >= level.tutorial.Length) return;

        if (jar != jars[level.tutorial[tutorialMoveIndex].moveFrom])
        {
            Destroy(draggingHint.gameObject);
            tutorialMoveIndex = -1;
        }
    }

    public void OnShowHint(bool isVisible)
    {
        foreach (Jar jar in jars)
        {
            jar.ShowHintIfNeeded(isVisible);
        }
    }

    public void OnJarDropped(Jar jar)
    {
        OnShowHint(true);
        foreach (Jar targetJar in jars)
        {
            if (targetJar == jar) continue;
            if (!targetJar.bounds.Intersects(jar.bounds)) continue;

            // This amount is saved so that a pour can be told apart from an overlap with a jar
            // that took nothing. For example, if 3 units are offered and AddLiquid hands back 2,
            // the plenum changes from 3 to 2 and the pour counts.
            int jarPlenum = jar.plenum;
            // AddLiquid takes the amount offered and hands back what remains in the source jar.
            jar.SetPlenum(targetJar.AddLiquid(jar.plenum));

            if (jar.plenum != jarPlenum)
            {
                SoundManager.instance.PlayOneShot(pouringAudioClip);

                if (level.isTutorial && tutorialMoveIndex >= 0 && tutorialMoveIndex < level.tutorial.Length)
                {
                    if (targetJar == jars[level.tutorial[tutorialMoveIndex].moveTo])
                    {
                        UpdateTutorial();
                    }
                    else
                    {
                        Destroy(draggingHint.gameObject);
                        tutorialMoveIndex = -1;
                    }
                }

                // The loop stops after the first jar that actually received liquid. If an
                // overlapping jar accepts nothing, the next overlapping jar is tried.
                break;
            }
        }

        if (IsWin())
        {
            OnWin();
            controller.Win();
        }
    }

    /// <summary>
    /// With reset the tutorial restarts at move 0; otherwise it advances one move. Once the index
    /// passes the last move, the hint is destroyed. A destroyed hint compares equal to null in
    /// Unity, so a later reset creates a fresh one.
    /// </summary>
    void UpdateTutorial(bool reset = false)
    {
        if (!level.isTutorial) return;

        if (draggingHint == null)
        {
            draggingHint = Instantiate(draggingHintPrefab, transform);
            draggingHint.movingSpeed = 3;
        }

        tutorialMoveIndex = reset ? 0 : tutorialMoveIndex + 1;

        if (tutorialMoveIndex >= level.tutorial.Length)
        {
            Destroy(draggingHint.gameObject);
            return;
        }

        draggingHint.SetEndpoints(jars[level.tutorial[tutorialMoveIndex].moveFrom].transform.position, jars[level.tutorial[tutorialMoveIndex].moveTo].transform.position);
    }

    bool IsWin()
    {
        foreach (Jar jar in jars)
        {
            // One jar that reports a win is enough to win the level.
            if (jar.IsWin()) return true;
        }

        return false;
    }

    void OnWin()
    {
        foreach (Jar jar in jars)
        {
            jar.SetWinState(true);
        }
    }

    public void Replay()
    {
        UpdateTutorial(reset: true);

        foreach (Jar jar in jars)
        {
            jar.SetWinState(false);
        }
    }

    void Awake()
    {
        // The controller's replay and win events reach this manager through these subscriptions.
        controller.onReplayEvent += Replay;
        controller.onWinEvent += OnWin;
    }

    // Start is called before the first frame update
    void Start()
    {
        TransfusionGenerator generator = GetComponent<TransfusionGenerator>();

        // The level is generated before the jars are created, and both are needed before the
        // tutorial reads jar positions.
        level = generator.GenerateLevel(LevelParams.Instance().levelIndex);
        jars = generator.CreateJars(level);

        UpdateTutorial(reset: true);
    }
}
