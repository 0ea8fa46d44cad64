// Stand-in for NGUI (the UI toolkit): widgets keep their state, nothing is drawn. Clicks arrive as the
// message "OnClick", which the host sends to a GameObject as the toolkit's event camera would.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] Pivot mPivot = Pivot.Center;

    public int width
    {
        get { return mWidth; }
        // The value is stored as given, whereas NGUI's widget clamps width and height to its
        // minimum size and refreshes its geometry.
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    // The art is a blank placeholder, so there is no native size to take.
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = string.Empty;
    [SerializeField] int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }
}

/// <summary>
/// This stub derives from UnityEngine.Object, whereas NGUI's UIAtlas is a MonoBehaviour, so here it
/// cannot be added to or found on a GameObject.
/// </summary>
public class UIAtlas : UnityEngine.Object
{
}

public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector2 mClipOffset;

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    // Lays the active children out in rows of maxPerLine (0: one row).
    public void Reposition()
    {
        // Children are placed in hierarchy order, row by row only, whereas NGUI's grid can also
        // sort them, lay them out vertically and align them by pivot.
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
            i++;
        }
    }
}

public class UIButton : MonoBehaviour
{
    [SerializeField] bool mEnabled = true;

    /// <summary>
    /// This stub keeps only a flag, whereas NGUI's isEnabled reads and sets the button's collider
    /// and updates the button's colour state.
    /// </summary>
    public bool isEnabled
    {
        get { return mEnabled; }
        set { mEnabled = value; }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> s_List = new List<UICamera>();
    public LayerMask eventReceiverMask = -1;

    // The camera beside the first event camera.
    public static Camera mainCamera
    {
        get { return s_List.Count > 0 ? s_List[0].GetComponent<Camera>() : null; }
    }

    void OnEnable()
    {
        s_List.Add(this);
    }

    void OnDisable()
    {
        s_List.Remove(this);
    }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;
}

// Moves a panel toward a target position, its clip offset moving the opposite way.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    public EventDelegate.Callback onFinished;
    bool m_Running;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.m_Running = true;
        return sp;
    }

    void Update()
    {
        if (!m_Running)
        {
            return;
        }
        Vector3 before = transform.localPosition;
        // Each frame closes strength times deltaTime of the remaining gap, capped at the whole
        // gap, whereas NGUI uses its SpringLerp here.
        Vector3 after = before + (target - before) * Math.Min(1f, strength * Time.deltaTime);
        Vector3 left = target - after;
        if (Math.Abs(left.x) + Math.Abs(left.y) + Math.Abs(left.z) < 0.5f)
        {
            after = target;
            m_Running = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        }
        if (!m_Running && onFinished != null)
        {
            onFinished();
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();
}

// Scales an object to a target scale over a duration, then calls back.
public class TweenScale : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration;
    EventDelegate.Callback m_OnFinished;
    float m_Elapsed;
    bool m_Running;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenScale>();
        }
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        // A zero or negative duration takes effect only on the next Update here, whereas NGUI's
        // tweener applies the end value at once in Begin.
        tween.m_Elapsed = 0f;
        tween.m_Running = true;
        return tween;
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        m_OnFinished = del;
    }

    void Update()
    {
        if (!m_Running)
        {
            return;
        }
        m_Elapsed += Time.deltaTime;
        float f = duration > 0f ? Math.Min(1f, m_Elapsed / duration) : 1f;
        transform.localScale = from + (to - from) * f;
        if (f >= 1f)
        {
            m_Running = false;
            if (m_OnFinished != null)
            {
                m_OnFinished();
            }
        }
    }
}

// Text by key from a CSV ("KEY,Chinese,English,..." then a row per key); the language picks the column, and
// a name that is no column takes the first language. Without a loader the toolkit reads its resource
// "Localization", which is the shipped Localization.txt.
public static class Localization
{
    public delegate byte[] LoadFunction(string path);

    public static LoadFunction loadFunction;
    static LoadFunction s_Loaded;
    static bool s_Ready;
    static List<string> s_Header;
    static Dictionary<string, List<string>> s_Rows;

    public static string language { get; set; }

    public static string Get(string key)
    {
        if (!s_Ready || loadFunction != s_Loaded)
        {
            s_Ready = true;
            s_Loaded = loadFunction;
            string file = System.IO.Path.Combine(Application.dataPath, "Localization.txt");
            Load(loadFunction != null ? loadFunction("Localization") : System.IO.File.Exists(file) ? System.IO.File.ReadAllBytes(file) : null);
        }
        if (s_Rows != null && s_Rows.TryGetValue(key, out List<string> row))
        {
            int column = Math.Max(1, s_Header.IndexOf(language));
            if (column < row.Count)
            {
                return row[column];
            }
        }
        return key;
    }

    public static string Format(string key, params object[] parameters)
    {
        return string.Format(Get(key), parameters);
    }

    static void Load(byte[] bytes)
    {
        s_Rows = null;
        if (bytes == null)
        {
            return;
        }
        s_Rows = new Dictionary<string, List<string>>();
        foreach (string line in Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF').Split('\n'))
        {
            List<string> fields = Split(line.TrimEnd('\r'));
            if (s_Header == null || s_Rows.Count == 0 && fields[0] == "KEY")
            {
                s_Header = fields;
            }
            else if (fields[0].Length > 0)
            {
                s_Rows[fields[0]] = fields;
            }
        }
    }

    // Fields are split on commas; a quoted field may hold commas and doubled quotes.
    static List<string> Split(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
            {
                field.Append('"');
                i++;
            }
            else if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ',' && !quoted)
            {
                fields.Add(field.ToString());
                field.Clear();
            }
            else
            {
                field.Append(c);
            }
        }
        fields.Add(field.ToString());
        return fields;
    }
}
