/*
 * Produces the pouring puzzle's level data and builds the jar objects for it. GenerateLevel takes
 * a hard-coded table of twelve levels, 0 to 11, and always places three jars at the same
 * positions, changing only their capacity, fill, target, scale and sprite; any other index returns
 * null. CreateJars then creates one Jar per JarInfo in list order, so the jar indices used by
 * tutorial moves and by TransfusionManager refer to the same jars. Only level 0 carries a
 * tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransfusionGenerator : MonoBehaviour
{
    /// <summary>
    /// One tutorial step, given as indices into the level's jar list; -1 is the default for a step
    /// with no jar given.
    /// </summary>
    public struct Move
    {
        public int moveFrom;
        public int moveTo;

        public Move(int moveFrom = -1, int moveTo = -1)
        {
            this.moveFrom = moveFrom;
            this.moveTo = moveTo;
        }
    }


    /// <summary>
    /// Settings for one jar. Capacity and both fill values are whole units of liquid.
    /// </summary>
    public class JarInfo
    {
        public Vector2 position;

        public int capacity = 0;
        public int initialPlenum = 0;
        /// <summary>
        /// In every level jar 1 alone gets a non-negative target, and jars 0 and 2 get -1.
        /// </summary>
        public int targetPlenum = 0;
        public float scale = 1;
        public string imagePath;

        public JarInfo(Vector2 position)
        {
            this.position = position;
        }

        public void SetSettings(int capacity, int initialPlenum, int targetPlenum, float scale, string imagePath)
        {
            this.capacity = capacity;
            this.initialPlenum = initialPlenum;
            this.targetPlenum = targetPlenum;
            this.scale = scale;
            this.imagePath = imagePath;
        }
    }


    public class LevelInfo
    {
        public List<JarInfo> jars;

        /// <summary>
        /// Only levels that assign a tutorial array report true, which in this table is level 0
        /// alone.
        /// </summary>
        public bool isTutorial => tutorial != null;
        public Move[] tutorial;
    }


    public LevelInfo GenerateLevel(int level)
    {
        LevelInfo info = new LevelInfo();

        // The list is presized for three jars. Jar 0 is at (400, 390) and jars 1 and 2 are at
        // (510, 770) and (260, 770), the same in every level.
        info.jars = new List<JarInfo>(3);
        info.jars.Add(new JarInfo(new Vector2(400f, 390f)));
        info.jars.Add(new JarInfo(new Vector2(510f, 770f)));
        info.jars.Add(new JarInfo(new Vector2(260f, 770f)));

        switch (level)
        {
            case 0:
                info.jars[0].SetSettings(capacity: 3, initialPlenum: 3, targetPlenum: -1, scale: 1.4f, imagePath: "BottlesTransfusion/jar6");
                info.jars[1].SetSettings(capacity: 2, initialPlenum: 0, targetPlenum: 1, scale: 1.2f, imagePath: "BottlesTransfusion/jar3");
                info.jars[2].SetSettings(capacity: 1, initialPlenum: 0, targetPlenum: -1, scale: 1.0f, imagePath: "BottlesTransfusion/jar6");

                // The two steps pour jar 0, which starts with 3 units, into jar 2, whose capacity
                // is 1, and then pour jar 2 into jar 1, whose target is 1.
                info.tutorial = new[]
                {
                    new Move(moveFrom: 0, moveTo: 2),
                    new Move(moveFrom: 2, moveTo: 1)
                };
                break;

            case 1:
                info.jars[0].SetSettings(capacity: 6, initialPlenum: 6, targetPlenum: -1, scale: 1.4f, imagePath: "BottlesTransfusion/jar1");
                info.jars[1].SetSettings(capacity: 4, initialPlenum: 0, targetPlenum: 1, scale: 1.1f, imagePath: "BottlesTransfusion/jar6");
                info.jars[2].SetSettings(capacity: 3, initialPlenum: 0, targetPlenum: -1, scale: 1.0f, imagePath: "BottlesTransfusion/jar1");
                break;

            case 2:
                info.jars[0].SetSettings(capacity: 6, initialPlenum: 6, targetPlenum: -1, scale: 1.4f, imagePath: "BottlesTransfusion/jar5");
                info.jars[1].SetSettings(capacity: 5, initialPlenum: 0, targetPlenum: 3, scale: 1.3f, imagePath: "BottlesTransfusion/jar4");
                info.jars[2].SetSettings(capacity: 1, initialPlenum: 0, targetPlenum: -1, scale: 1.0f, imagePath: "BottlesTransfusion/jar5");
                break;

            case 3:
                info.jars[0].SetSettings(capacity: 8, initialPlenum: 8, targetPlenum: -1, scale: 1.4f, imagePath: "BottlesTransfusion/jar3");
                info.jars[1].SetSettings(capacity: 3, initialPlenum: 0, targetPlenum: 2, scale: 1, imagePath: "BottlesTransfusion/jar6");
                info.jars[2].SetSettings(capacity: 8, initialPlenum: 0, targetPlenum: -1, scale: 1.4f, imagePath: "BottlesTransfusion/jar3");
                break;

            case 4:
                // In levels 4, 6 and 11 the liquid starts in jar 1 itself, and its target is half
                // that amount: 8 to 4, 10 to 5 and 14 to 7.
                info.jars[0].SetSettings(capacity: 3, initialPlenum: 0, targetPlenum: -1, scale: 1.1f, imagePath: "BottlesTransfusion/jar2");
                info.jars[1].SetSettings(capacity: 8, initialPlenum: 8, targetPlenum: 4, scale: 1.5f, imagePath: "BottlesTransfusion/jar5");
                info.jars[2].SetSettings(capacity: 2, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar2");
                break;

            case 5:
                info.jars[0].SetSettings(capacity: 12, initialPlenum: 12, targetPlenum: -1, scale: 1.5f, imagePath: "BottlesTransfusion/jar4");
                info.jars[1].SetSettings(capacity: 7, initialPlenum: 0, targetPlenum: 6, scale: 1.2f, imagePath: "BottlesTransfusion/jar6");
                info.jars[2].SetSettings(capacity: 5, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar4");
                break;

            case 6:
                info.jars[0].SetSettings(capacity: 3, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar4");
                info.jars[1].SetSettings(capacity: 10, initialPlenum: 10, targetPlenum: 5, scale: 1.6f, imagePath: "BottlesTransfusion/jar5");
                info.jars[2].SetSettings(capacity: 4, initialPlenum: 0, targetPlenum: -1, scale: 1.1f, imagePath: "BottlesTransfusion/jar4");
                break;

            case 7:
                info.jars[0].SetSettings(capacity: 8, initialPlenum: 8, targetPlenum: -1, scale: 1.5f, imagePath: "BottlesTransfusion/jar1");
                info.jars[1].SetSettings(capacity: 5, initialPlenum: 0, targetPlenum: 1, scale: 1.2f, imagePath: "BottlesTransfusion/jar6");
                info.jars[2].SetSettings(capacity: 3, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar1");
                break;

            case 8:
                info.jars[0].SetSettings(capacity: 14, initialPlenum: 14, targetPlenum: -1, scale: 1.6f, imagePath: "BottlesTransfusion/jar3");
                info.jars[1].SetSettings(capacity: 9, initialPlenum: 0, targetPlenum: 7, scale: 1.4f, imagePath: "BottlesTransfusion/jar6");
                info.jars[2].SetSettings(capacity: 5, initialPlenum: 0, targetPlenum: -1, scale: 1.1f, imagePath: "BottlesTransfusion/jar3");
                break;

            case 9:
                info.jars[0].SetSettings(capacity: 12, initialPlenum: 12, targetPlenum: -1, scale: 1.5f, imagePath: "BottlesTransfusion/jar6");
                info.jars[1].SetSettings(capacity: 8, initialPlenum: 0, targetPlenum: 1, scale: 1.2f, imagePath: "BottlesTransfusion/jar2");
                info.jars[2].SetSettings(capacity: 5, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar6");
                break;
            case 10:
                // This is the one level where liquid starts in two jars, 6 of 7 units in jar 0 and
                // 4 of 6 in jar 1, which must end at 5.
                info.jars[0].SetSettings(capacity: 7, initialPlenum: 6, targetPlenum: -1, scale: 1.5f, imagePath: "BottlesTransfusion/jar6");
                info.jars[1].SetSettings(capacity: 6, initialPlenum: 4, targetPlenum: 5, scale: 1.4f, imagePath: "BottlesTransfusion/jar1");
                info.jars[2].SetSettings(capacity: 3, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar6");
                break;
            case 11:
                info.jars[0].SetSettings(capacity: 9, initialPlenum: 0, targetPlenum: -1, scale: 1.3f, imagePath: "BottlesTransfusion/jar5");
                info.jars[1].SetSettings(capacity: 14, initialPlenum: 14, targetPlenum: 7, scale: 1.6f, imagePath: "BottlesTransfusion/jar4");
                info.jars[2].SetSettings(capacity: 5, initialPlenum: 0, targetPlenum: -1, scale: 1, imagePath: "BottlesTransfusion/jar5");
                break;
            // A level index outside 0 to 11 gets no level data. Callers receive null and must
            // check for it before reading jars or isTutorial.
            default:
                return null;
        }

        return info;
    }


    /// <summary>
    /// The returned jars keep the order of info.jars, so index i in this list is the jar that
    /// tutorial moves and level settings call jar i.
    /// </summary>
    public List<Jar> CreateJars(LevelInfo info)
    {
        // Each created jar gets the TransfusionManager on this same GameObject as its manager.
        TransfusionManager manager = GetComponent<TransfusionManager>();

        List<Jar> jars = new List<Jar>();

        for (int i = 0; i < info.jars.Count; ++i)
        {
            JarInfo jarInfo = info.jars[i];

            Jar jar = GameObject.Instantiate(jarPrefab, parentTransform).GetComponent<Jar>();
            // Names follow the index, Jar_0 to Jar_2, which matches the indices used in tutorial
            // moves.
            jar.name = "Jar_" + i;
            jar.manager = manager;
            jar.Initialize(jarInfo);

            jars.Add(jar);
        }

        return jars;
    }

    public Jar jarPrefab;
    public Transform parentTransform;
}
