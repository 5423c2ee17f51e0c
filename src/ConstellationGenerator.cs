/*
 * Builds the levels of a line-untangling puzzle and turns them into scene objects. GetLevel maps a
 * level index to a LevelInfo holding star positions, scales and edges, plus optional tutorial
 * steps and bomb settings, and swaps the background sprite. GenerateStars takes that LevelInfo and
 * creates the objects: one Star per StarInfo under parentTransform, neighbor links in both
 * directions, and at most one Bomb, which is registered with the ConstellationManager on the same
 * GameObject. Edges are indices into the level's star list, so the list order of the generators
 * fixes which star each index names.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstellationGenerator : MonoBehaviour
{
    /// <summary>
    /// levelIndex % backgroundsCount picks the sprite, so levels alternate between Background0 and
    /// Background1, e.g. level 3 loads Background1.
    /// </summary>
    const int backgroundsCount = 2;
    /// <summary>
    /// Shared opening text for the first tutorial step of both the kite and pentagon levels.
    /// </summary>
    const string IntroMessage = "Some lines intersect. To fix this, move the Star as shown.";

    public Star starPrefab;
    public Bomb bombPrefab;
    public SpriteRenderer background;
    public Transform parentTransform;
    /// <summary>
    /// Minimum collider radius in world units after scaling. Example: a prefab radius of 5 on a
    /// star scaled 4 gives 20, which is below 40, so the local radius becomes 40 / 4 = 10.
    /// </summary>
    public float minStarColliderRadius = 40;

    /// <summary>
    /// The background is loaded before the switch, so it changes even when the index matches no
    /// level and null is returned.
    /// </summary>
    public LevelInfo GetLevel(int levelIndex)
    {
        LevelInfo level = new LevelInfo();
        // Default bomb spot, used only by levels that set bombPower above zero without their own
        // position (levels 5 and 7); bombPower itself stays 0 unless a case sets it.
        level.bombPosition = new Vector2(0, -500);
        background.sprite = Resources.Load<Sprite>("ConstellationBackgrounds/Background" + levelIndex % backgroundsCount);
        // Only cases 0 to 2 set a tutorial; the rest leave it null, which makes IsTutorial false.
        switch (levelIndex)
        {
            case 0:
                level.stars = GenerateKite();
                level.tutorial = GenerateKiteTutorial();
                break;
            case 1:
                level.stars = GeneratePentagon();
                level.tutorial = GeneratePentagonTutorial();
                break;
            case 2:
                level.stars = GenerateK33();
                level.tutorial = GenerateK33Tutorial();
                level.bombPosition = new Vector2(0, -250);
                level.bombPower = 1;
                break;
            case 3:
                level.stars = GenerateHexagon1();
                break;
            case 4:
                level.stars = GenerateK5();
                level.bombPower = 1;
                level.bombPosition = new Vector2(0, -350);
                break;
            case 5:
                level.stars = GenerateWheel2();
                level.bombPower = 1;
                break;
            case 6:
                level.stars = GenerateHexagon2();
                break;
            case 7:
                level.stars = GenerateWheel();
                level.bombPower = 1;
                break;
            case 8:
                level.stars = GenerateK6();
                level.bombPower = 1;
                level.bombPosition = new Vector2(0, -350);
                break;
            case 9:
                level.stars = GenerateHeart();
                level.bombPower = 1;
                level.bombPosition = new Vector2(0, -450);
                break;
            case 10:
                level.stars = GenerateCobweb();
                level.bombPower = 1;
                level.bombPosition = new Vector2(0, -450);
                break;
            case 11:
                level.stars = GenerateShield();
                level.bombPower = 1;
                level.bombPosition = new Vector2(0, -350);
                break;
            case 12:
                level.stars = GenerateHexStar();
                level.bombPower = 1;
                level.bombPosition = new Vector2(0, -400);
                break;
            case 13:
                level.stars = GenerateArrow();
                break;
            case 14:
                level.stars = GenerateButter();
                break;
            default:
                // Any index outside 0 to 14 has no level, which lets callers detect the end of the
                // level list.
                return null;
        }
        return level;
    }

    /// <summary>
    /// Needs a LevelInfo from GetLevel; returns the Star components in the same order as
    /// level.stars, so edge indices stay valid.
    /// </summary>
    public List<Star> GenerateStars(LevelInfo level)
    {
        List<Star> stars = new List<Star>();
        ConstellationManager manager = GetComponent<ConstellationManager>();
        // First pass creates every star so the second pass can reach any neighbor by index,
        // including ones later in the list.
        for (int i = 0, count = level.stars.Count; i < count; i++)
        {
            var star = level.stars[i];
            // Positions are offsets from parentTransform; the Vector2 cast to Vector3 puts z at 0.
            GameObject newStar = Instantiate(starPrefab, parentTransform.position + (Vector3)star.position, Quaternion.identity, parentTransform).gameObject;
            // The name carries the list index, the same number the edge lists use.
            newStar.name = "Star_" + i;
            newStar.transform.localScale = new Vector3(star.scale, star.scale, star.scale);
            var starScript = newStar.GetComponent<Star>();
            starScript.manager = manager;
            CircleCollider2D starCollider = newStar.GetComponent<CircleCollider2D>();
            // Only the x scale is checked; StarInfo applies the same scale on all three axes.
            if (starCollider.radius * starCollider.transform.localScale.x < minStarColliderRadius)
            {
                starCollider.radius = minStarColliderRadius / starCollider.transform.localScale.x;
            }
            stars.Add(starScript);
        }

        // Second pass wires edges. An index in connectsTo beyond the star count makes the List
        // indexer throw.
        for (int i = 0, count = level.stars.Count; i < count; i++)
        {
            StarInfo star = level.stars[i];
            foreach (var neighbor in star.connectsTo)
            {
                // Both directions are added, so a StarInfo need list an edge from only one end;
                // pairs listed from both ends are added twice.
                stars[i].neighbors.Add(stars[neighbor]);
                stars[neighbor].neighbors.Add(stars[i]);
            }
        }

        // A single bomb named Bomb_0 is created only when bombPower is positive; it is placed
        // relative to the parent like the stars.
        if (level.bombPower > 0)
        {
            GameObject newBomb = Instantiate(bombPrefab, parentTransform.position + (Vector3)level.bombPosition, Quaternion.identity, parentTransform).gameObject;
            newBomb.name = "Bomb_0";
            manager.AddBomb(newBomb.GetComponent<Bomb>());
        }

        return stars;
    }

    /// <summary>
    /// Five positions with no edges; the caller adds them.
    /// </summary>
    private List<StarInfo> GeneratePentagonStub()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 350), 7));
        list.Add(new StarInfo(new Vector2(250, 150), 6));
        list.Add(new StarInfo(new Vector2(200, -150), 7));
        list.Add(new StarInfo(new Vector2(-200, -150), 4));
        list.Add(new StarInfo(new Vector2(-250, 150), 8));
        return list;
    }

    /// <summary>
    /// Six positions with no edges, shared by the two hexagon layouts and the hex star.
    /// </summary>
    private List<StarInfo> GenerateHexagonStub()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 350), 7));
        list.Add(new StarInfo(new Vector2(200, 200), 6));
        list.Add(new StarInfo(new Vector2(200, -50), 7));
        list.Add(new StarInfo(new Vector2(0, -200), 7));
        list.Add(new StarInfo(new Vector2(-200, -50), 4));
        list.Add(new StarInfo(new Vector2(-200, 200), 8));
        return list;
    }

    /// <summary>
    /// Offsets +2 and +3 mod 5 join each star to both non-adjacent stars, e.g. star 1 to 3 and 4.
    /// Each pair is therefore listed from both ends.
    /// </summary>
    private List<StarInfo> GeneratePentagon()
    {
        var list = GeneratePentagonStub();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            list[i].connectsTo.Add((i + 2) % count);
            list[i].connectsTo.Add((i + 3) % count);
        }
        return list;
    }

    /// <summary>
    /// Each step names a star to drag into a circle of moveToRadius around moveToCenter, with a
    /// message shown before it.
    /// </summary>
    private List<TutorialMove> GeneratePentagonTutorial()
    {
        var list = new List<TutorialMove>();
        list.Add(new TutorialMove()
        {
            starIndex = 0,
            moveToCenter = new Vector2(0, -150),
            moveToRadius = 100,
            messageBefore = IntroMessage,
        });
        list.Add(new TutorialMove()
        {
            starIndex = 1,
            moveToCenter = new Vector2(-225, 0),
            moveToRadius = 100,
            messageBefore = "Well done! Now move another Star to untangle all the lines.",
        });
        return list;
    }

    /// <summary>
    /// Stars 0 to 2 form the top row and 3 to 5 the bottom row; every top star links to every
    /// bottom star, nine edges in all, listed from the top only.
    /// </summary>
    private List<StarInfo> GenerateK33()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(-200, 300), 7));
        list.Add(new StarInfo(new Vector2(0, 300), 6));
        list.Add(new StarInfo(new Vector2(200, 300), 7));
        list.Add(new StarInfo(new Vector2(-200, -100), 4));
        list.Add(new StarInfo(new Vector2(0, -100), 8));
        list.Add(new StarInfo(new Vector2(200, -100), 8));
        for (int i = 0; i < 3; i++)
        {
            for (int j = 3; j < 6; j++)
            {
                list[i].connectsTo.Add(j);
            }
        }
        return list;
    }

    /// <summary>
    /// The first step has starIndex -1, the field default, which matches no star; its center equals
    /// star 0's position and its message points to the Bomb.
    /// </summary>
    private List<TutorialMove> GenerateK33Tutorial()
    {
        var list = new List<TutorialMove>();
        list.Add(new TutorialMove()
        {
            starIndex = -1,
            moveToCenter = new Vector2(-200, 300),
            moveToRadius = 100,
            messageBefore = "This constellation is impossible to untangle. Use the Bomb to remove one Star.",
        });
        list.Add(new TutorialMove()
        {
            starIndex = 1,
            moveToCenter = new Vector2(100, -250),
            moveToRadius = 100,
            messageBefore = "Well done! Now move another Star to untangle the lines.",
        });
        return list;
    }

    /// <summary>
    /// Offsets +1 and +2 mod 6 give the ring plus every second-neighbor chord; no pair repeats, so
    /// there are twelve edges.
    /// </summary>
    private List<StarInfo> GenerateHexagon1()
    {
        var list = GenerateHexagonStub();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            list[i].connectsTo.Add((i + 1) % count);
            list[i].connectsTo.Add((i + 2) % count);
        }
        return list;
    }

    /// <summary>
    /// Each star lists only higher indices, so every edge appears once and the last star lists
    /// none; the other explicit layouts below keep the same pattern.
    /// </summary>
    private List<StarInfo> GenerateCobweb()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(-166, 365), new List<int>() { 1, 4, 5, 6, 7, 8 }, 8));
        list.Add(new StarInfo(new Vector2(272, 251), new List<int>() { 4, 6 }, 7));
        list.Add(new StarInfo(new Vector2(314, 126), new List<int>() { 3, 7, 8 }, 8));
        list.Add(new StarInfo(new Vector2(311, -5), new List<int>() { 6, 7, 8 }, 7));
        list.Add(new StarInfo(new Vector2(253, -142), new List<int>() { 5, 6, 8 }, 7));
        list.Add(new StarInfo(new Vector2(128, -279), new List<int>() { 8 }, 4));
        list.Add(new StarInfo(new Vector2(-40, -295), new List<int>() { 7 }, 6));
        list.Add(new StarInfo(new Vector2(-221, -225), new List<int>() { 8 }, 8));
        list.Add(new StarInfo(new Vector2(-285, -94), 8));
        return list;
    }

    /// <summary>
    /// With four stars, offsets +1 and +2 mod 4 link every pair; the diagonals 0-2 and 1-3 are
    /// listed from both ends.
    /// </summary>
    private List<StarInfo> GenerateKite()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 360), 7));
        list.Add(new StarInfo(new Vector2(200, 150), 6));
        list.Add(new StarInfo(new Vector2(0, -300), 7));
        list.Add(new StarInfo(new Vector2(-200, 150), 7));
        for (int i = 0, count = list.Count; i < count; i++)
        {
            list[i].connectsTo.Add((i + 1) % count);
            list[i].connectsTo.Add((i + 2) % count);
        }
        return list;
    }

    /// <summary>
    /// One step, asking for star 0 to be dragged to near (50, 0).
    /// </summary>
    private List<TutorialMove> GenerateKiteTutorial()
    {
        var list = new List<TutorialMove>();
        list.Add(new TutorialMove()
        {
            starIndex = 0,
            moveToCenter = new Vector2(50, 0),
            moveToRadius = 100,
            messageBefore = IntroMessage,
        });
        return list;
    }

    /// <summary>
    /// Eight stars on a ring, each linked to the next around the ring (7 closes back to 0), plus
    /// chords, sixteen edges in all.
    /// </summary>
    private List<StarInfo> GenerateWheel()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 360), new List<int>() { 1, 3, 4, 5, 7 }, 7));
        list.Add(new StarInfo(new Vector2(200, 240), new List<int>() { 2, 3, 4 }, 6));
        list.Add(new StarInfo(new Vector2(280, 0), new List<int>() { 3, 6 }, 7));
        list.Add(new StarInfo(new Vector2(200, -240), new List<int>() { 4 }, 7));
        list.Add(new StarInfo(new Vector2(0, -360), new List<int>() { 5, 7 }, 4));
        list.Add(new StarInfo(new Vector2(-200, -240), new List<int>() { 6, 7 }, 8));
        list.Add(new StarInfo(new Vector2(-280, 0), new List<int>() { 7 }, 7));
        list.Add(new StarInfo(new Vector2(-200, 240), 7));
        return list;
    }

    /// <summary>
    /// First loop builds the six-star ring.
    /// </summary>
    private List<StarInfo> GenerateHexagon2()
    {
        var list = GenerateHexagonStub();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            list[i].connectsTo.Add((i + 1) % count);
        }
        // i stays below count, so i % count is just i. Star 3 gains 0, 1 and 5, and star 4 gains
        // 0, 1 and 2, adding six chords to the ring.
        for (int i = 0, count = list.Count; i < count; i++)
        {
            if (i < 2 || i > 4)
            {
                list[3].connectsTo.Add(i % count);
            }
            if (i < 3 || i > 5)
            {
                list[4].connectsTo.Add(i % count);
            }
        }
        return list;
    }

    /// <summary>
    /// Each outer star links to every non-adjacent outer star, so each such pair is listed from
    /// both ends.
    /// </summary>
    private List<StarInfo> GenerateHexStar()
    {
        var list = GenerateHexagonStub();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            list[i].connectsTo.Add((i + 2) % count); // 2 right
            list[i].connectsTo.Add((i + 3) % count); // opposite
            list[i].connectsTo.Add((i + 4) % count); // left
        }
        // Three inner stars, indices 6 to 8, at a smaller scale.
        list.Add(new StarInfo(new Vector2(-50, 150), 4));
        list.Add(new StarInfo(new Vector2(75, 75), 4));
        list.Add(new StarInfo(new Vector2(-50, 0), 4));

        int newStar = 6;
        int oldStar = 5;
        // Each inner star takes two adjacent outer stars and the two opposite them. Trace: star 6
        // with oldStar 5 gets 5, 0, 2, 3; star 7 gets 1, 2, 4, 5; star 8 gets 3, 4, 0, 1.
        while (newStar < 9)
        {
            list[newStar].connectsTo.Add(oldStar % 6);
            list[newStar].connectsTo.Add((oldStar + 1) % 6);
            list[newStar].connectsTo.Add((oldStar + 3) % 6);
            list[newStar].connectsTo.Add((oldStar + 4) % 6);
            newStar++;
            oldStar += 2;
        }
        return list;
    }

    /// <summary>
    /// Same eight ring positions and scales as GenerateWheel, with different chords; still sixteen
    /// edges.
    /// </summary>
    private List<StarInfo> GenerateWheel2()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 360), new List<int>() { 1, 4, 5, 7 }, 7));
        list.Add(new StarInfo(new Vector2(200, 240), new List<int>() { 2, 3, 4, 7 }, 6));
        list.Add(new StarInfo(new Vector2(280, 0), new List<int>() { 3, 6 }, 7));
        list.Add(new StarInfo(new Vector2(200, -240), new List<int>() { 4, 5 }, 7));
        list.Add(new StarInfo(new Vector2(0, -360), new List<int>() { 5 }, 4));
        list.Add(new StarInfo(new Vector2(-200, -240), new List<int>() { 6, 7 }, 8));
        list.Add(new StarInfo(new Vector2(-280, 0), new List<int>() { 7 }, 7));
        list.Add(new StarInfo(new Vector2(-200, 240), 7));
        return list;
    }

    /// <summary>
    /// Outer stars 0 to 4 and inner stars 5 to 9, fifteen edges listed from the lower index.
    /// </summary>
    private List<StarInfo> GenerateK5()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 300), new List<int>() { 1, 4, 5 }, 7));
        list.Add(new StarInfo(new Vector2(-285, 90), new List<int>() { 2, 6 }, 7));
        list.Add(new StarInfo(new Vector2(-175, -240), new List<int>() { 7 }, 7));
        list.Add(new StarInfo(new Vector2(175, -240), new List<int>() { 4, 8 }, 7));
        list.Add(new StarInfo(new Vector2(285, 90), new List<int>() { 9 }, 7));
        list.Add(new StarInfo(new Vector2(0, 150), new List<int>() { 7, 8 }, 7));
        list.Add(new StarInfo(new Vector2(-142, 45), new List<int>() { 9, 8 }, 7));
        list.Add(new StarInfo(new Vector2(-87, -120), new List<int>() { 9 }, 7));
        list.Add(new StarInfo(new Vector2(87, -120), 7));
        list.Add(new StarInfo(new Vector2(142, 45), 7));
        return list;
    }

    /// <summary>
    /// Fourteen edges; the only pair of the six stars not listed is 2 and 5.
    /// </summary>
    private List<StarInfo> GenerateK6()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(-100, 200), new List<int>() { 1, 2, 3, 4, 5 }, 7));
        list.Add(new StarInfo(new Vector2(100, 200), new List<int>() { 2, 3, 4, 5 }, 7));
        list.Add(new StarInfo(new Vector2(200, 0), new List<int>() { 3, 4 }, 7));
        list.Add(new StarInfo(new Vector2(100, -200), new List<int>() { 4, 5 }, 7));
        list.Add(new StarInfo(new Vector2(-100, -200), new List<int>() { 5 }, 7));
        list.Add(new StarInfo(new Vector2(-200, 0), 7));
        return list;
    }

    /// <summary>
    /// Eight stars; star 7 sits inside the outline at a slightly larger scale.
    /// </summary>
    private List<StarInfo> GenerateHeart()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(-200, -100), new List<int>() { 1, 2, 6, 5 }, 7));
        list.Add(new StarInfo(new Vector2(-275, 150), new List<int>() { 2, 5, 6, 7 }, 7));
        list.Add(new StarInfo(new Vector2(150, 350), new List<int>() { 3, 4, 5, 7 }, 7));
        list.Add(new StarInfo(new Vector2(275, 150), new List<int>() { 4, 5, 6, 7 }, 7));
        list.Add(new StarInfo(new Vector2(200, -100), new List<int>() { 5, 6 }, 7));
        list.Add(new StarInfo(new Vector2(0, -300), new List<int>() { 6 }, 7));
        list.Add(new StarInfo(new Vector2(-150, 350), 7));
        list.Add(new StarInfo(new Vector2(0, 230), 8));
        return list;
    }

    /// <summary>
    /// Twelve stars on a diamond outline spaced 50 units apart, with chords across it.
    /// </summary>
    private List<StarInfo> GenerateButter()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(0, 150), new List<int>() { 1, 3, 4, 10, 11 }, 7));
        list.Add(new StarInfo(new Vector2(50, 100), new List<int>() { 2, 3, 5, 6, 10 }, 7));
        list.Add(new StarInfo(new Vector2(100, 50), new List<int>() { 3, 5 }, 7));
        list.Add(new StarInfo(new Vector2(150, 0), new List<int>() { 4, 5 }, 7));
        list.Add(new StarInfo(new Vector2(100, -50), new List<int>() { 5, 6, 7, 9, 10, 11 }, 7));
        list.Add(new StarInfo(new Vector2(50, -100), new List<int>() { 6 }, 7));
        list.Add(new StarInfo(new Vector2(0, -150), new List<int>() { 7, 8, 10 }, 7));
        list.Add(new StarInfo(new Vector2(-50, -100), new List<int>() { 8, 9 }, 7));
        list.Add(new StarInfo(new Vector2(-100, -50), new List<int>() { 9, 10 }, 7));
        list.Add(new StarInfo(new Vector2(-150, 0), new List<int>() { 10 }, 7));
        list.Add(new StarInfo(new Vector2(-100, 50), new List<int>() { 11 }, 7));
        list.Add(new StarInfo(new Vector2(-50, 100), 7));
        return list;
    }

    /// <summary>
    /// Sixteen stars; star 9 lists its neighbors out of order, which has no effect since
    /// GenerateStars only iterates them.
    /// </summary>
    private List<StarInfo> GenerateArrow()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(90, 280), new List<int>() { 6, 8, 13 }, 7));
        list.Add(new StarInfo(new Vector2(-35, 345), new List<int>() { 3, 5, 9, 11 }, 7));
        list.Add(new StarInfo(new Vector2(130, -300), new List<int>() { 4, 5, 7, 8, 13 }, 7));
        list.Add(new StarInfo(new Vector2(-115, 320), new List<int>() { 5, 11, 14, 15 }, 7));
        list.Add(new StarInfo(new Vector2(140, 75), new List<int>() { 7, 8, 10 }, 7));
        list.Add(new StarInfo(new Vector2(205, -275), new List<int>() { 7, 9, 14 }, 7));
        list.Add(new StarInfo(new Vector2(130, 220), new List<int>() { 8, 10, 12, 13 }, 7));
        list.Add(new StarInfo(new Vector2(-140, 15), new List<int>() { 9, 10, 12 }, 7));
        list.Add(new StarInfo(new Vector2(-120, -115), new List<int>() { 13 }, 7));
        list.Add(new StarInfo(new Vector2(-135, -50), new List<int>() { 14, 11, 12 }, 7));
        list.Add(new StarInfo(new Vector2(-110, 85), new List<int>() { 12 }, 7));
        list.Add(new StarInfo(new Vector2(140, 140), 7));
        list.Add(new StarInfo(new Vector2(50, -290), new List<int>() { 13, 14 }, 7));
        list.Add(new StarInfo(new Vector2(-90, -185), new List<int>() { 14 }, 7));
        list.Add(new StarInfo(new Vector2(-40, -250), new List<int>() { 15 }, 7));
        list.Add(new StarInfo(new Vector2(30, 330), 7));
        return list;
    }

    /// <summary>
    /// Stars 0 to 5 run down the left side and 6 to 11 down the right, each side mirrored across
    /// the vertical axis and the top half mirrored onto the bottom.
    /// </summary>
    private List<StarInfo> GenerateShield()
    {
        var list = new List<StarInfo>();
        list.Add(new StarInfo(new Vector2(-180, 200), 5));
        list.Add(new StarInfo(new Vector2(-200, 120), 4));
        list.Add(new StarInfo(new Vector2(-220, 40), 5));
        list.Add(new StarInfo(new Vector2(-220, -40), 5));
        list.Add(new StarInfo(new Vector2(-200, -120), 4));
        list.Add(new StarInfo(new Vector2(-180, -200), 6));
        list.Add(new StarInfo(new Vector2(180, 200), 5));
        list.Add(new StarInfo(new Vector2(200, 120), 4));
        list.Add(new StarInfo(new Vector2(220, 40), 5));
        list.Add(new StarInfo(new Vector2(220, -40), 5));
        list.Add(new StarInfo(new Vector2(200, -120), 4));
        list.Add(new StarInfo(new Vector2(180, -200), 6));

        // lines[i] holds same-side links from left star i; the loop copies them onto right star 6
        // + i.
        var lines = new List<List<int>>()
        {
            new List<int>() { 3 },
            new List<int>() { 3, 4 },
            new List<int>() { 4, 5 }
        };
        // crosses[i] holds right-side targets, counted from 0, for left star i; the loop mirrors
        // each link top to bottom.
        var crosses = new List<List<int>>()
        {
            new List<int>() { 1, 2, 4 },
            new List<int>() { 0, 1, 3, 5 },
            new List<int>() { 0, 4 }
        };
        // Trace for i = 1: lines give 1-3, 1-4 and 7-9, 7-10; crosses give 1 to 6, 7, 9, 11 and
        // the mirror 4 to 11, 10, 8, 6.
        for (int i = 0; i < lines.Count; i++)
        {
            foreach (var line in lines[i])
            {
                list[i].connectsTo.Add(line);
                list[6 + i].connectsTo.Add(6 + line);
            }
            foreach (var cross in crosses[i])
            {
                list[i].connectsTo.Add(6 + cross);
                list[5 - i].connectsTo.Add(11 - cross);
            }
        }
        return list;
    }

    /// <summary>
    /// One star's layout: an offset from parentTransform, a uniform scale, and neighbor indices
    /// into the same level list.
    /// </summary>
    public class StarInfo
    {
        public Vector2 position;
        /// <summary>
        /// Replaced by the caller's list when the second constructor is used, so that list becomes
        /// the star's edge list.
        /// </summary>
        public List<int> connectsTo = new List<int>();
        public float scale;

        public StarInfo(Vector2 position, float scale = 1)
        {
            this.position = position;
            this.scale = scale;
        }

        /// <summary>
        /// Chains to the first constructor for position and scale, then assigns the edges.
        /// </summary>
        public StarInfo(Vector2 position, List<int> connectsTo, float scale = 1) : this(position, scale)
        {
            this.connectsTo = connectsTo;
        }
    }

    /// <summary>
    /// One tutorial step. GetLevel never sets messageAfter, so it stays null for every step built
    /// here.
    /// </summary>
    public class TutorialMove
    {
        /// <summary>
        /// -1 is the default and is also set explicitly for the bomb step.
        /// </summary>
        public int starIndex = -1;
        public Vector2 moveToCenter;
        public float moveToRadius;
        public string messageBefore;
        public string messageAfter;
    }

    /// <summary>
    /// Output of GetLevel and input to GenerateStars.
    /// </summary>
    public class LevelInfo
    {
        public List<StarInfo> stars;
        public List<TutorialMove> tutorial;
        public int bombPower;
        public Vector2 bombPosition;

        /// <summary>
        /// True only for levels 0 to 2, since only those cases assign a tutorial.
        /// </summary>
        public bool IsTutorial => tutorial != null;
    }
}
