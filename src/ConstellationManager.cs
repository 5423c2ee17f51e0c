/*
 * Runs a puzzle level in which stars joined by lines are dragged until every star reports it is
 * winning. On Start it takes level data from a ConstellationGenerator at the index from
 * LevelParams, builds the stars, draws one shared LineRenderer per neighbour pair and marks the
 * lines that cross. A star drop goes first to the tutorial tracker and then to a win check; a win
 * turns off dragging and calls controller.Win. Replay resets the stars, recomputes crossings, then
 * resets bombs and the tutorial. edgesIntersection survives between UpdateIntersection calls, so
 * the crossing sound plays only for pairs that newly cross.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConstellationManager : MonoBehaviour
{
    public BasicLevelInterface controller;
    [HideInInspector] public ConstellationGenerator.LevelInfo levelInfo;

    [HideInInspector] public List<Bomb> bombs = new List<Bomb>();
    [HideInInspector] public List<Star> stars = new List<Star>();

    public ConstellationTutorialTracker tutorial;

    public Material lineMaterial;
    public Color lineEndsColor = Color.yellow;
    public Color lineCenterColor = Color.red;

    public ParticleSystem explosion;
    public AudioClip intersectionAudioClip;

    /// <summary>
    /// Ordered (edge, other) pairs that crossed in an earlier UpdateIntersection pass. A pair
    /// entering the set plays the sound and a pair that stops crossing is removed. Both orderings
    /// of a crossing can be stored, since each star's loop visits it.
    /// </summary>
    private HashSet<KeyValuePair<Star.Edge, Star.Edge>> edgesIntersection =
        new HashSet<KeyValuePair<Star.Edge, Star.Edge>>();
    
    public void AddBomb(Bomb bomb)
    {
        bombs.Add(bomb);
        // Gives the bomb a back-reference to this manager.
        bomb.manager = this;
    }

    public void OnStarPicked(Star star)
    {
        tutorial.OnObjectPicked(star.gameObject);
    }

    public void OnStarDropped()
    {
        // False only when the tutorial is active and the drop missed its target, so a win on that
        // drop ends the tutorial here.
        var isMoving = tutorial.OnObjectDropped();
        if (IsWin())
        {
            if (!isMoving)
            {
                tutorial.Deactivate();
            }
            
            OnWin();
        }
    }

    private void Replay()
    {
        foreach (var star in stars)
        {
            star.Replay();
        }
        // Crossings are recomputed after every star has replayed, so the check sees their state
        // after Replay.
        UpdateIntersection();
        
        foreach (var bomb in bombs)
        {
            bomb.Replay();
        }

        tutorial.Reset();
    }

    public void UpdateIntersection()
    {
        // Every edge mark is cleared first, so only edges found crossing in this pass stay marked.
        foreach (var star in stars)
        {
            for (int i = 0, n = star.edges.Count; i < n; i++)
            {
                star.edges[i].MarkIntersection(false);
            }
        }

        bool playedSound = false;
        foreach (var star in stars)
        {
            foreach (var otherStar in stars)
            {
                // Each pair of stars is visited twice, once in each order.
                if (otherStar == star) continue;
                
                for (int i = 0, n = star.edges.Count; i < n; i++)
                {
                    var edge = star.edges[i];
                    // Skips the line this star shares with otherStar, and any hidden line.
                    if (edge.otherStar == otherStar || !edge.renderer.enabled) continue;
                    for (int j = 0, m = otherStar.edges.Count; j < m; j++)
                    {
                        var other = otherStar.edges[j];
                        // Skips lines that share an end star with edge. The crossing test counts
                        // touching as crossing, so lines meeting at a common star would always
                        // match.
                        if (other.otherStar == star || other.otherStar == edge.otherStar || !other.renderer.enabled)
                            continue;
                        
                        var key = new KeyValuePair<Star.Edge, Star.Edge>(edge, other);
                        var wasIntersected = edgesIntersection.Contains(key);
                        if (IsIntersectLine(edge.renderer.GetPosition(0), edge.renderer.GetPosition(1),
                            other.renderer.GetPosition(0), other.renderer.GetPosition(1)))
                        {
                            edge.MarkIntersection();
                            other.MarkIntersection();
                            if (!wasIntersected)
                            {
                                // At most one sound per call, even when several pairs start
                                // crossing at once.
                                if (!playedSound)
                                {
                                    SoundManager.instance.PlayOneShot(intersectionAudioClip);
                                    playedSound = true;
                                }
                                edgesIntersection.Add(key);
                            }
                        }
                        else if (wasIntersected)
                        {
                            edgesIntersection.Remove(key);
                        }
                    }
                }
            }
        }
    }

    public void OnWin()
    {
        foreach (var star in stars)
        {
            // Dragging is turned off on every star, so the solved layout cannot change after the
            // win.
            star.GetComponent<Common.DraggableObject>().enabled = false;
        }

        controller.Win();
    }

    void Awake()
    {
        tutorial = GetComponent<ConstellationTutorialTracker>();
        controller.onReplayEvent += Replay;
    }
    
    // Use this for initialization
    void Start()
    {
        var generator = GetComponent<ConstellationGenerator>();
        if (generator == null)
        {
            Debug.LogError("No ConstellationGenerator component");
            return;
        }

        levelInfo = generator.GetLevel(LevelParams.Instance().levelIndex);
        stars = generator.GenerateStars(levelInfo);

        var lineIndex = 0;
        foreach (var star in stars)
        {
            foreach (var otherStar in star.neighbors)
            {
                // Draws each pair once, from the star whose name sorts first. For stars "A" and
                // "B", A draws the line and B skips it because "B".CompareTo("A") is positive.
                if (star.name.CompareTo(otherStar.name) >= 0) continue;

                var line = DrawLine(star.transform.position, otherStar.transform.position);
                line.name = "Line" + lineIndex++;

                // Both stars hold the same LineRenderer. star gets 0 and otherStar gets 1,
                // matching the fromPos/toPos order passed to DrawLine.
                star.edges.Add(new Star.Edge(otherStar, line, 0));
                otherStar.edges.Add(new Star.Edge(star, line, 1));
            }
        }

        UpdateIntersection();
    }

    LineRenderer DrawLine(Vector3 fromPos, Vector3 toPos)
    {
        // To make lines, create a new gameobject and add the linerenderer component
        var myLine = new GameObject();
        var lineRenderer = myLine.AddComponent<LineRenderer>();
        // Positions are local to the new GameObject, which is created at the origin with no
        // parent.
        lineRenderer.useWorldSpace = false;

        lineRenderer.material = lineMaterial;
        var alpha = 1f;
        var gradient = new Gradient();
        // The line is opaque along its whole length, with lineEndsColor at both ends blending to
        // lineCenterColor at the midpoint.
        gradient.SetKeys(
            new[] {new GradientColorKey(lineEndsColor, 0f), new GradientColorKey(lineCenterColor, 0.5f), new GradientColorKey(lineEndsColor, 1f)},
            new[] {new GradientAlphaKey(alpha, 0F), new GradientAlphaKey(alpha, 1F)});

        lineRenderer.colorGradient = gradient;

        lineRenderer.SetPositions(new[] {fromPos, toPos});
        return lineRenderer;
    }

    void OnEnable()
    {
    }

    public bool IsWin()
    {
        // An empty star list counts as a win.
        foreach (var star in stars)
        {
            if (!star.IsWinning())
            {
                return false;
            }
        }

        return true;
    }

    private static float GetArea(Vector3 a, Vector3 b, Vector3 c)
    {
        // Twice the signed area of triangle abc, using only x and y. Its sign tells which side of
        // line ab point c is on. For a=(0,0), b=(1,0), c=(0,1): 1*1 - 0*0 = 1, so c is on the
        // left.
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }

    private static bool IsIntersectLineHelper(float a, float b, float c, float d)
    {
        // Orders both ranges and reports whether they overlap; touching counts. [0,2] and [2,5]
        // give max 2 <= min 2, which is true.
        if (a > b) Swap(ref a, ref b);
        if (c > d) Swap(ref c, ref d);
        return Mathf.Max(a, c) <= Mathf.Min(b, d);
    }

    private static bool IsIntersectLine(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
    {
        // Bounding boxes must overlap on x and y, and each segment's ends must lie on opposite
        // sides of the other's line or on it. The box test handles collinear segments, where the
        // products are 0. For a(0,0), b(2,2), c(0,2), d(2,0) the areas are 4 and -4, the product
        // is -16, and the segments cross.
        return
            IsIntersectLineHelper(a.x, b.x, c.x, d.x) &&
            IsIntersectLineHelper(a.y, b.y, c.y, d.y) &&
            GetArea(a, b, c) * GetArea(a, b, d) <= 0 &&
            GetArea(c, d, a) * GetArea(c, d, b) <= 0;
    }

    private static void Swap(ref float a, ref float b)
    {
        float t = a; a = b; b = t;
    }
}
