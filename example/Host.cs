/*
 * Builds the two scenes from code and lets a text host drive them. Load registers Menu and Game as
 * the build list and loads index 0, and SceneManager.LoadScene destroys every live object before
 * calling the chosen builder. Game wires a GameManager to its labels and two hidden panels, puts
 * the player between a floor and a ceiling, and feeds three spawners with prefabs kept out of the
 * scene. Command turns a typed line into an input or a call on the live scene's script, and Screen
 * reads back the visible texts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part of Unity: the two scenes in build order, the commands a player types, and the texts shown.
public static class Host
{
    public static void Load()
    {
        Engine.scenes = new System.Action[] { Menu, Game };
        SceneManager.LoadScene(0);
    }

    static void Menu()
    {
        new GameObject().AddComponent<GameStart>();
        Label("go  quit");
    }

    static void Game()
    {
        var manager = new GameObject().AddComponent<GameManager>();
        manager.score = Label("");
        manager.highestscore = Label("");
        manager.Speed = Label("");
        // Labels parented to this panel are hidden along with it, because FindObjectsOfType, and
        // so Screen, skips objects whose parent is inactive.
        manager.endPanel = new GameObject();
        manager.FanScore = Label("", manager.endPanel);
        manager.dia = Label("", manager.endPanel);
        manager.coin = Label("", manager.endPanel);
        Label("again  back", manager.endPanel);
        manager.endPanel.SetActive(false);
        manager.StopPanel = new GameObject();
        Label("continue", manager.StopPanel);
        manager.StopPanel.SetActive(false);

        // The player and both walls keep Box's default height of 1, so the floor at y -5 holds the
        // player at -5 + (1 + 1) / 2 = -4, and the ceiling at 5 holds it at 4.
        var player = Box(-5f, -4f, 1f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Player>().coin = player.AddComponent<AudioSource>();
        Box(0f, -5f, 40f);
        Box(0f, 5f, 40f);

        var items = Box(12f, 0f, 0f).AddComponent<CreatItem>();
        items.spwanTime = 1f;
        var spikes = Box(12f, 0f, 0f).AddComponent<CreatSpikes>();
        spikes.spwanTime = 1.5f;
        var collections = Box(12f, 0f, 0f).AddComponent<CreatCollections>();
        collections.spwanTime = 0.5f;
        for (int i = 0; i < 5; i++)
        {
            items.Item.Add(Prefab("Deadline", 2f));
        }
        for (int i = 0; i < 4; i++)
        {
            spikes.Item.Add(Prefab("Deadline", 1f));
        }
        collections.Collection.Add(Prefab("Coin", 1f));
        collections.Collection.Add(Prefab("Dia", 1f));

        var background = new GameObject();
        background.AddComponent<MeshRenderer>();
        background.AddComponent<AnimationBack>().speed = new Vector2(0.1f, 0f);
        var fps = Label("");
        fps.gameObject.AddComponent<FPS>().textObj_fps = fps;
    }

    static Text Label(string text, GameObject panel = null)
    {
        var label = new GameObject().AddComponent<Text>();
        label.text = text;
        label.transform.SetParent(panel?.transform);
        return label;
    }

    // An object at x, y; with a width, a solid box one unit high.
    static GameObject Box(float x, float y, float width, bool prefab = false)
    {
        // Passing prefab true keeps the object out of Engine.objects, so it is neither run nor
        // found until Instantiate copies it.
        var obj = new GameObject(prefab);
        obj.transform.position = new Vector3(x, y, 0f);
        if (width > 0f)
        {
            obj.AddComponent<BoxCollider2D>().size.x = width;
        }
        return obj;
    }

    // Moves left at speed 5; pick-ups are triggers.
    static GameObject Prefab(string tag, float height)
    {
        var obj = Box(0f, 0f, 1f, true);
        obj.tag = tag;
        var box = obj.GetComponent<BoxCollider2D>();
        box.size.y = height;
        box.isTrigger = tag != "Deadline";
        // Kinematic bodies skip gravity and resting in Engine.Physics, so copies keep the height
        // they are placed at.
        obj.AddComponent<Rigidbody2D>().isKinematic = true;
        obj.AddComponent<MoveItem>().speed = 5f;
        return obj;
    }

    // One line of input (null at its end): a press, a touch or a button; anything else does nothing.
    public static void Command(string line)
    {
        // Both lookups run before the switch, and one of them is null in either scene, so a
        // command meant for the other scene does nothing.
        var menu = Object.FindObjectOfType<GameStart>();
        var game = Object.FindObjectOfType<GameManager>();
        // The press or touch lasts only one frame, because Engine.Frame clears both after Update;
        // null marks the end of input and quits.
        System.Action button = line switch
        {
            null => Application.Quit,
            "" or "jump" => () => Input.buttonDown = "Jump",
            "touch" => () => Input.touches = new[] { new Touch { phase = TouchPhase.Began } },
            "go" => () => menu?.Go(),
            "quit" => () => menu?.Quit(),
            "pause" => () => game?.PauseGame(),
            "continue" => () => game?.continueGame(),
            "again" => () => game?.PlayAgain(),
            "back" => () => game?.Back(),
            _ => null,
        };
        button?.Invoke();
    }

    /// <summary>
    /// Texts come in object creation order, with empty ones dropped, so the menu shows "go  quit".
    /// </summary>
    public static string Screen() => string.Join("  ", Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t != ""));
}
