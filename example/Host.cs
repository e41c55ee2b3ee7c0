// The host: does Unity's part for the game in src/. It registers the game's scenes and prefabs
// (Scenes.cs), runs the frames and acts the typed commands on the running game.
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // As Unity's console does, a script's exception is printed and the game goes on.
            try { if (!Host.Command(line)) break; }
            catch (Exception e) { Console.WriteLine(e); }
        }
    }
}

public static partial class Host
{
    /// <summary>Starts the game afresh: engine, singletons, assets and scenes, then the Garage.</summary>
    public static void Start()
    {
        Engine.Reset();
        CarManager.Instance = null;
        PlayerManager.Instance = null;
        SetManager.Instance = null;
        MapManager.Instance = null;
        GameMgr.Instance = null;
        ResManager.Instance = null;
        Register();
        SceneManager.LoadScene(0);
        // The first frame loads the Garage (Awake), the second starts it (MenuView adds its presenter).
        Engine.Step();
        Engine.Step();
    }

    /// <summary>Acts one typed command, then runs a frame; false once Application.Quit was called.</summary>
    public static bool Command(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return !Engine.QuitRequested;
        GameObject go = null;
        float x = 0, y = 0;
        KeyCode key = KeyCode.None;
        bool known = a[0] switch
        {
            "show" => a.Length == 1,
            "click" or "down" or "up" => a.Length == 2,
            "drag" => a.Length == 4 && Number(a[2], out x) && Number(a[3], out y),
            "pick" or "tilt" or "wait" => a.Length == (a[0] == "pick" ? 3 : 2) && Number(a[^1], out x),
            "key" => a.Length == 2 && Enum.TryParse(a[1], true, out key),
            _ => false,
        };
        if (!known)
            Console.WriteLine("Unknown command: " + line);
        else if (a[0] is "click" or "down" or "up" or "drag" or "pick" && (go = Find(a[1])) == null)
            Console.WriteLine("No active object: " + a[1]);
        else
        {
            var ev = new PointerEventData { pointerPress = go, pointerEnter = go };
            switch (a[0])
            {
                case "click": Down(go, ev); Up(go, ev); Click(go, ev); break;
                case "down": Down(go, ev); break;
                case "up": Up(go, ev); break;
                case "drag":
                    Down(go, ev);
                    ev.delta = new Vector2(x, y);
                    ev.position += ev.delta;
                    foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(ev);
                    Up(go, ev);
                    break;
                case "pick":
                    if (go.GetComponent<Dropdown>() is Dropdown drop) drop.value = (int)x;
                    else Console.WriteLine("Not a dropdown: " + a[1]);
                    break;
                case "key": Input.PressKey(key); break;
                case "tilt": Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z); break;
                case "wait":
                    // The frames of that much game time; the last one is the frame every command runs.
                    for (int i = (int)Math.Round(x / 0.02f); i > 1 && !Engine.QuitRequested; i--) Engine.Step();
                    break;
                case "show": Show(); break;
            }
        }
        Engine.Step();
        return !Engine.QuitRequested;
    }

    static bool Number(string s, out float value) =>
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void Down(GameObject go, PointerEventData ev)
    {
        ev.pointerPress = go;
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(ev);
    }

    static void Up(GameObject go, PointerEventData ev)
    {
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(ev);
    }

    static void Click(GameObject go, PointerEventData ev)
    {
        foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(ev);
    }

    /// <summary>
    /// The first active object named by the path's last part whose ancestors hold the earlier
    /// parts in order (not necessarily direct parents): "SetView/btnClose".
    /// </summary>
    static GameObject Find(string path)
    {
        var parts = path.Split('/');
        foreach (var t in Object.FindObjectsOfType<Transform>())
        {
            if (t.name != parts[^1]) continue;
            int i = parts.Length - 2;
            for (var p = t.parent; i >= 0 && p != null; p = p.parent)
                if (p.name == parts[i]) i--;
            if (i < 0) return t.gameObject;
        }
        return null;
    }

    static void Show()
    {
        foreach (var t in Object.FindObjectsOfType<Text>()) Console.WriteLine(t.name + ": " + t.text);
        foreach (var b in Object.FindObjectsOfType<Button>()) Console.WriteLine(b.name + (b.interactable ? "" : " (off)"));
    }
}
