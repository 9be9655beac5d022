// Stand-in for the Unity engine (not the project's code): cameras, meshes, materials, textures,
// sprites, audio and animator state. Nothing is drawn or heard: the state is kept so that the game
// can read it back, and played clips print one line.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Camera : Behaviour
{
    [SerializeField] internal float m_fieldOfView = 60;
    [SerializeField] internal Rect m_rect = new Rect(0, 0, 1, 1);
    [SerializeField] internal RenderTexture m_targetTexture;
    float m_aspect = -1;

    public float fieldOfView { get => m_fieldOfView; set => m_fieldOfView = value; }
    public Rect rect { get => m_rect; set => m_rect = value; }
    public RenderTexture targetTexture { get => m_targetTexture; set => m_targetTexture = value; }
    /// <summary>Width over height of what it renders to, unless set.</summary>
    public float aspect
    {
        get
        {
            if (m_aspect > 0) return m_aspect;
            if (m_targetTexture != null) return (float)m_targetTexture.width / m_targetTexture.height;
            return Screen.width * m_rect.width / (Screen.height * m_rect.height);
        }
        set => m_aspect = value;
    }
}

public class Mesh : Object
{
    Vector3[] m_vertices = new Vector3[0];
    Vector2[] m_uv = new Vector2[0];
    int[] m_triangles = new int[0];
    Color[] m_colors = new Color[0];

    // As in the engine, the getters hand out copies: change the array, then assign it back.
    public Vector3[] vertices { get => (Vector3[])m_vertices.Clone(); set => m_vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); }
    public Vector2[] uv { get => (Vector2[])m_uv.Clone(); set => m_uv = (Vector2[])(value ?? new Vector2[0]).Clone(); }
    public int[] triangles { get => (int[])m_triangles.Clone(); set => m_triangles = (int[])(value ?? new int[0]).Clone(); }
    public Color[] colors { get => (Color[])m_colors.Clone(); set => m_colors = (Color[])(value ?? new Color[0]).Clone(); }
    internal override Object CloneObject()
    {
        var m = new Mesh();
        m.m_vertices = m_vertices;
        m.m_uv = m_uv;
        m.m_triangles = m_triangles;
        m.m_colors = m_colors;
        return m;
    }
}

public class MeshFilter : Component
{
    [SerializeField] internal Mesh m_sharedMesh;
    Mesh m_ownMesh;

    public Mesh sharedMesh { get => m_sharedMesh; set => m_sharedMesh = value; }
    /// <summary>This filter's own mesh: a copy of the shared one made on first use (or a new
    /// mesh), the same instance afterwards.</summary>
    public Mesh mesh
    {
        get
        {
            if (m_ownMesh == null || m_sharedMesh != m_ownMesh)
            {
                m_ownMesh = m_sharedMesh == null ? new Mesh() : (Mesh)m_sharedMesh.CloneObject();
                m_ownMesh.name = m_sharedMesh == null ? "" : m_sharedMesh.name + " Instance";
                m_sharedMesh = m_ownMesh;
            }
            return m_ownMesh;
        }
        set { m_sharedMesh = m_ownMesh = value; }
    }
}

public class Renderer : Component
{
    [SerializeField] internal Material m_sharedMaterial;

    public Material sharedMaterial { get => m_sharedMaterial; set => m_sharedMaterial = value; }
}

public class MeshRenderer : Renderer { }

public sealed class Shader : Object
{
    public static Shader Find(string name) => new Shader { m_name = name };
}

public class Material : Object
{
    /// <summary>A blank placeholder material (the engine's own needs a shader or a source).</summary>
    public Material() : this(Shader.Find("Standard")) { }
    public Material(Shader shader) { this.shader = shader; }
    public Material(Material source)
    {
        m_name = source.m_name;
        shader = source.shader;
        color = source.color;
        mainTexture = source.mainTexture;
    }
    public Shader shader { get; set; }
    public Color color { get; set; } = Color.white;
    public Texture mainTexture { get; set; }
    internal override Object CloneObject() => new Material(this);
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}

public class RenderTexture : Texture
{
    public RenderTexture(int width, int height, int depth)
    {
        this.width = width;
        this.height = height;
    }
    /// <summary>The texture currently rendered to (null: the screen).</summary>
    public static RenderTexture active { get; set; }
}

public class Sprite : Object { }

public class AudioClip : Object { }

/// <summary>Play and PlayOneShot print "[audio] clip name" (not when muted).</summary>
public class AudioSource : Behaviour
{
    [SerializeField] internal AudioClip m_clip;
    [SerializeField] internal bool m_loop;
    bool m_playing;

    public AudioClip clip { get => m_clip; set => m_clip = value; }
    public bool loop { get => m_loop; set => m_loop = value; }
    /// <summary>From Play until Stop, while the source is active and enabled.</summary>
    public bool isPlaying => m_playing && isActiveAndEnabled;

    public void Play()
    {
        if (!isActiveAndEnabled)
        {
            Debug.LogWarning("Can not play a disabled audio source");
            return;
        }
        m_playing = m_clip != null;
        Print(m_clip);
    }
    public void Stop() { m_playing = false; }
    public void PlayOneShot(AudioClip clip, float volumeScale)
    {
        if (!isActiveAndEnabled)
        {
            Debug.LogWarning("Can not play a disabled audio source");
            return;
        }
        Print(clip);
    }
    void Print(AudioClip c)
    {
        if (c != null) Console.Out.WriteLine("[audio] " + c.name);
    }
}

/// <summary>Nothing animates here; parameters and triggers are remembered.</summary>
public class Animator : Behaviour
{
    readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
    readonly HashSet<string> m_triggers = new HashSet<string>();

    public void SetFloat(string name, float value) { m_floats[name] = value; }
    public void SetTrigger(string name) { m_triggers.Add(name); }
}

public class Canvas : Behaviour { }
