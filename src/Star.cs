using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// A draggable star of a constellation; it carries its end of each line it shares with a neighbor.
/// </summary>
[RequireComponent(typeof(DraggableObject))]
[RequireComponent(typeof(CircleCollider2D))]
public class Star : MonoBehaviour
{
    /// <summary>
    /// One line as seen from one of its stars; index is this star's end of the line.
    /// </summary>
    public class Edge
    {
        public Star otherStar;
        public LineRenderer renderer;
        public int index;
        public bool isIntersecting;

        Gradient ownGradient;
        static readonly Color intersectionColor = Color.red;

        public Edge(Star otherStar, LineRenderer renderer, int index)
        {
            this.otherStar = otherStar;
            this.renderer = renderer;
            this.index = index;
            ownGradient = renderer.colorGradient;
        }

        /// <summary>
        /// Shows the line in the crossing colour, or in its own colours again.
        /// </summary>
        public void MarkIntersection(bool intersects = true)
        {
            isIntersecting = intersects;
            if (!intersects)
            {
                renderer.colorGradient = ownGradient;
                return;
            }
            var gradient = new Gradient();
            gradient.SetKeys(
                new[] {new GradientColorKey(intersectionColor, 0f), new GradientColorKey(intersectionColor, 1f)},
                ownGradient.alphaKeys);
            renderer.colorGradient = gradient;
        }
    }

    [HideInInspector] public ConstellationManager manager;
    [HideInInspector] public List<Star> neighbors = new List<Star>();
    [HideInInspector] public List<Edge> edges = new List<Edge>();

    private DraggableObject draggableObject;
    private CircleCollider2D circleCollider;
    private Vector3 initialPosition;

    public Bounds bounds
    {
        get { return circleCollider.bounds; }
    }

    /// <summary>
    /// The bomb's work: the star and its lines are hidden until Replay.
    /// </summary>
    public void Destroy()
    {
        gameObject.SetActive(false);
        foreach (var edge in edges)
        {
            edge.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Back where it started, shown, with its lines, and draggable again after a win.
    /// </summary>
    public void Replay()
    {
        gameObject.SetActive(true);
        draggableObject.enabled = true;
        transform.position = initialPosition;
        foreach (var edge in edges)
        {
            edge.renderer.enabled = true;
        }
        MoveEdges();
    }

    /// <summary>
    /// True when none of its shown lines crosses another; a destroyed star has none shown.
    /// </summary>
    public bool IsWinning()
    {
        foreach (var edge in edges)
        {
            if (edge.renderer.enabled && edge.isIntersecting)
            {
                return false;
            }
        }
        return true;
    }

    private void MoveEdges()
    {
        foreach (var edge in edges)
        {
            edge.renderer.SetPosition(edge.index, transform.position);
        }
    }

    private void OnPicked()
    {
        manager.OnStarPicked(this);
    }

    private void OnDragged(Vector3 from, Vector3 to)
    {
        MoveEdges();
        manager.UpdateIntersection();
    }

    private void OnDropped()
    {
        manager.OnStarDropped();
    }

    void Awake()
    {
        draggableObject = GetComponent<DraggableObject>();
        circleCollider = GetComponent<CircleCollider2D>();
        draggableObject.onPicked += OnPicked;
        draggableObject.onDragged += OnDragged;
        draggableObject.onDropped += OnDropped;
    }

    void Start()
    {
        initialPosition = transform.position;
    }
}
