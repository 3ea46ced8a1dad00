// The start: does the part of Unity's player and of the game's scene files, which are not here. It builds the
// three scenes in code, wires every public field as the inspector would, and plays them from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main, Register and the three builders set everything up; Run is the single entry for commands,
/// and every path through it ends either in Engine.Settle or in a printed error.
/// </summary>
public static class Program
{
    /// <summary>
    /// Prefabs are assets, not scene objects: built once, then taken out of the scene.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Parallel to colors: the name at an index belongs to the color at the same index, so both
    /// arrays keep seven entries in the same order.
    /// </summary>
    static readonly string[] colorNames = { "Red", "Green", "Blue", "Yellow", "Cyan", "Magenta", "White" };
    static readonly Color[] colors =
    {
        new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 1, 0, 1),
        new Color(0, 1, 1, 1), new Color(1, 0, 1, 1), new Color(1, 1, 1, 1)
    };

    /// <summary>
    /// Register has to come first, because LoadScene throws for a scene number with no builder; the
    /// loop ends when ReadLine returns null at the end of input.
    /// </summary>
    public static void Main()
    {
        Register();
        Run("load 0");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Register()
    {
        // Scene numbers as the load command takes them: 0 is the menu, 1 the one-player game and 2
        // the two-player scene.
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Game;
        SceneManager.builders[2] = TwoPlayers;
        // Prefabs are built once here and kept in the static table, so they outlive every
        // LoadScene, which clears only the scene list.
        GameObject destroy = Prefab("Destroy");
        destroy.tag = "Destro";
        RandomlyColored(destroy);
        Prefab("BoostPlatform");
        // Each pickup prefab sits at (1, 1, 2); spawn passes the prefab's own position to
        // Instantiate, so every clone starts there.
        foreach (string pickup in new[] { "Gem", "Coin", "PlusTrophy", "MinusTrophy", "Time", "Fly", "Speed", "Jump", "Platform", "Enemy" })
        {
            Prefab(pickup).transform.position = new Vector3(1, 1, 2);
        }
        // The Enemy prefab is tagged after the loop; Instantiate copies the tag to each clone, so
        // Find's tag fallback can reach a spawned enemy by it.
        prefabs["Enemy"].tag = "Enemy";
    }

    /// <summary>
    /// The GameObject constructor adds the new object to the scene, so it is removed at once and
    /// frames, Settle, Find and show never see it. A repeated name would overwrite the earlier
    /// table entry.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<Collider>();
        Engine.scene.Remove(prefab);
        return prefabs[name] = prefab;
    }

    /// <summary>
    /// Each call makes a fresh object that holds only its transform and one T.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Starts inactive, so Settle and the frame loop skip its scripts until SetActive(true), and
    /// Find reaches it only through show.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Gives the text an Animation whose Play lasts the given number of seconds of scaled game
    /// time.
    /// </summary>
    static TextMeshProUGUI Text(string name, float animation)
    {
        TextMeshProUGUI text = Add<TextMeshProUGUI>(name);
        text.gameObject.AddComponent<Animation>().length = animation;
        return text;
    }

    /// <summary>
    /// Each colored object gets its own Material named Block, and RandomColor receives the two
    /// parallel tables.
    /// </summary>
    static void RandomlyColored(GameObject block)
    {
        block.AddComponent<Renderer>().material = new Material { name = "Block" };
        RandomColor random = block.AddComponent<RandomColor>();
        random.color = colors;
        random.name = colorNames;
    }

    /// <summary>
    /// The AudioSource is added before Music, so it is already on the object when Music wakes.
    /// </summary>
    static void MusicPlayer()
    {
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Music>();
    }

    /// <summary>
    /// Makes count plain objects named by index, e.g. Art&lt;AudioClip&gt;("sound", 13) gives
    /// sound0 to sound12.
    /// </summary>
    static T[] Art<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    static void Menu()
    {
        // Only the shop screen starts inactive; the perks and map screens start active.
        GameObject[] screens = { Inactive("ShopScreen"), new GameObject("PerksScreen"), new GameObject("MapScreen") };
        Shop shop = Add<Shop>("Main Camera");
        shop.gameObject.AddComponent<ButtonClick>();
        shop.PanelClass = new GameObject("PanelClass");
        shop.PanelPerks = Inactive("PanelPerks");
        shop.PanelStreak = Inactive("PanelStreak");
        shop.PanelCoin = Inactive("PanelCoin");
        shop.PanelGem = Inactive("PanelGem");
        Slider slider = Add<Slider>("PanelSwipe");
        slider.screens = screens;
        // shopScreen is also screens[0], so ShopOn first hides it along with the rest and then
        // shows it again, e.g. after "click ShopOn PanelSwipe".
        slider.shopScreen = screens[0];

        // Names such as PanelPearks are kept as written, since commands find objects by their
        // exact name.
        GameObject panel = Inactive("PanelPearks");
        Image select = Add<Image>("Select");
        select.transform.SetParent(panel.transform);
        Add<TextMeshProUGUI>("SelectText").transform.SetParent(select.transform);
        TextMeshProUGUI nameText = Add<TextMeshProUGUI>("PearkName");
        TextMeshProUGUI rareText = Add<TextMeshProUGUI>("PearkRare");
        TextMeshProUGUI levelText = Add<TextMeshProUGUI>("PearkLevel");
        TextMeshProUGUI countText = Add<TextMeshProUGUI>("PearkCount");
        Image icon = Add<Image>("PearkIcon");
        GameObject colorCard = Add<Image>("PearkCard").gameObject;
        GameObject[] colorObjects = { Add<Image>("PearkBar").gameObject };
        string[] perks = { "PlatformBoost", "SpeedBoost", "JumpBoost", "TimeBoost", "FlyBoost" };
        string[] rares = { "None", "Blue", "Rare", "Medium", "Well" };
        // Five cards, each its own object named after its perk: numberPearks runs 0 to 4, level 1
        // to 5, and rare takes the matching entry of rares, e.g. JumpBoost gets 2, level 3 and
        // Rare.
        for (int i = 0; i < perks.Length; i++)
        {
            Peark card = Add<Peark>(perks[i]);
            card.numberPearks = i;
            card.level = i + 1;
            card.name = perks[i];
            card.rare = rares[i];
            card.icon = new Sprite { name = perks[i] };
            // The panels are ShopScreen, PanelPerks and PerksScreen in that order; these and the
            // fields below are the very same objects for all five cards.
            card.gameObjectsPanels = new[] { screens[0], shop.PanelPerks, screens[1] };
            card.Select = select.gameObject;
            card.PanelPearks = panel;
            card.nameText = nameText;
            card.rareText = rareText;
            card.levelText = levelText;
            card.countPearkText = countText;
            card.iconImage = icon;
            card.ChangeColorCard = colorCard;
            card.ChangeColorObjects = colorObjects;
        }

        // Map starts at level 1 on a 3x3 size, with its panel inactive and a separate text object
        // for each value.
        Map map = Add<Map>("Map");
        map.level = 1;
        map.size = "3x3";
        map.xScore = 1;
        map.BlockScale = "1x1";
        map.TimeSpeed = 0.05f;
        map.SpeedChangeColor = 10;
        map.PanelMap = Inactive("PanelMap");
        map.LevelText = Add<TextMeshProUGUI>("LevelText");
        map.SizeText = Add<TextMeshProUGUI>("SizeText");
        map.xScoreText = Add<TextMeshProUGUI>("xScoreText");
        map.BlockScaleText = Add<TextMeshProUGUI>("BlockScaleText");
        map.TimeSpeedText = Add<TextMeshProUGUI>("TimeSpeedText");
        map.SpeedChangeColorText = Add<TextMeshProUGUI>("SpeedChangeColorText");
        MusicPlayer();
    }

    /// <summary>
    /// Returns an inactive button with a ten-second Animation and hands back through count a
    /// separate text object whose Animation lasts 0.5 s; the out argument writes straight into the
    /// controller's field.
    /// </summary>
    static GameObject Boost(string name, out TextMeshProUGUI count)
    {
        GameObject button = Inactive(name);
        button.AddComponent<Image>();
        button.AddComponent<Animation>().length = 10;
        count = Text(name + "Text", 0.5f);
        return button;
    }

    /// <summary>
    /// Run's commands reach the objects built here only by the names given to them.
    /// </summary>
    static void Game()
    {
        Add<Camera>("Camera2");
        Add<Joystick>("Fixed Joystick");
        AudioBox box = new GameObject("AudioBox").AddComponent<AudioSource>().gameObject.AddComponent<AudioBox>();
        box.sounds = Art<AudioClip>("sound", 13);
        Text("TrophyText", 0.5f);
        Text("CoinText", 0.5f);
        Text("GemText", 0.5f);
        Add<Image>("StringTime").fillAmount = 0;
        Add<Image>("StringTimeImage").gameObject.AddComponent<Animation>();
        Add<Image>("HealthProgress").gameObject.AddComponent<Animation>();
        Add<Image>("xTime").color = Color.green;
        Add<TextMeshProUGUI>("xTimeText").text = "x1";
        // Nine blocks on a 3 by 3 grid: x is i % 3 and z is i / 3, so i = 5 lands at (2, 0, 1);
        // all are named Block, so Find by that name returns the first one built.
        for (int i = 0; i < 9; i++)
        {
            GameObject block = new GameObject("Block");
            block.transform.position = new Vector3(i % 3, 0, i / 3);
            block.AddComponent<Collider>();
            RandomlyColored(block);
        }
        GameObject floor = new GameObject("Floor");
        // Tagged Respawn and ten units down, so a command can name it by tag, e.g. "touch Player
        // Respawn" finds the floor while no object is named Respawn.
        floor.tag = "Respawn";
        floor.transform.position = new Vector3(1, -10, 1);
        floor.AddComponent<Collider>();
        MusicPlayer();

        GameObject player = new GameObject("Player");
        // Starts at (1, 1, 1), one unit above the middle block at (1, 0, 1).
        player.transform.position = new Vector3(1, 1, 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Renderer>();
        player.AddComponent<TrailRenderer>().colorGradient = new Gradient { name = "prefab trail" };
        player.AddComponent<Collider>();
        PlayerController controller = player.AddComponent<PlayerController>();
        // Seven materials and seven gradients, named class0 to class6 and trail0 to trail6.
        controller.playerMaterial = Art<Material>("class", 7);
        controller.gradient = Art<Gradient>("trail", 7);
        // These fields hold the prefab objects from the table, not objects in the scene.
        controller.platform = prefabs["BoostPlatform"];
        controller.Destroy = prefabs["Destroy"];
        controller.xScore = 1;
        controller.PanelBoost = Inactive("PanelBoost");
        controller.FlyBoost = Boost("FlyBoost", out controller.FlyBoostText);
        controller.TimeBoost = Boost("TimeBoost", out controller.TimeBoostText);
        controller.JumpBoost = Boost("JumpBoost", out controller.JumpBoostText);
        controller.SpeedBoost = Boost("SpeedBoost", out controller.SpeedBoostText);
        controller.PlatformBoost = Boost("PlatformBoost", out controller.PlatformBoostText);
        controller.PanelGameOver = Inactive("PanelGameOver");
        controller.TrophyTextBefore = Add<TextMeshProUGUI>("TrophyTextBefore");
        controller.CoinTextBefore = Add<TextMeshProUGUI>("CoinTextBefore");
        controller.GemTextBefore = Add<TextMeshProUGUI>("GemTextBefore");
        controller.TrophyTextAfter = Add<TextMeshProUGUI>("TrophyTextAfter");
        controller.CoinTextAfter = Add<TextMeshProUGUI>("CoinTextAfter");
        controller.GemTextAfter = Add<TextMeshProUGUI>("GemTextAfter");
    }

    static void TwoPlayers()
    {
        // Two players at x 3 and 6; only Player1 is marked local, and each lists its own
        // MultiplayerController in offComponet.
        for (int i = 1; i <= 2; i++)
        {
            GameObject player = new GameObject("Player" + i);
            player.transform.position = new Vector3(i * 3, 1, 0);
            player.AddComponent<Rigidbody>();
            PlayerSetup setup = player.AddComponent<PlayerSetup>();
            setup.isLocalPlayer = i == 1;
            setup.offComponet = new Behaviour[] { player.AddComponent<MultiplayerController>() };
        }
    }

    /// <summary>
    /// An active object of that name, else the first active one with that tag; show also sees inactive ones.
    /// </summary>
    static GameObject Find(string name, bool inactiveToo = false)
    {
        // A failed lookup throws, so Run prints the message and skips Settle for that command.
        GameObject found = GameObject.Find(name) ?? Engine.scene.FirstOrDefault(go => go.activeSelf && go.tag == name)
            ?? Engine.scene.FirstOrDefault(go => inactiveToo && go.name == name);
        return found ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// The invariant culture makes the decimal point always a dot, e.g. "0.5"; text that is not a
    /// number throws and Run prints the message.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Carries out one command; one that is wrong, or names what is not there, prints one line.
    /// </summary>
    public static void Run(string line)
    {
        // Dropping empty entries lets words be separated by several spaces; an empty line gives no
        // words, FirstOrDefault gives null and the default branch prints it as unknown.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word.FirstOrDefault())
            {
                case "load":
                    // A missing number throws at word[1], and that message is printed like any
                    // other failure.
                    SceneManager.LoadScene(int.Parse(word[1]));
                    break;
                case "click":
                    // The second word is the method and the rest, joined by single spaces, is the
                    // object, e.g. "click ShopOn PanelSwipe"; a method no script has prints a line
                    // because SendMessage requires a receiver by default.
                    Find(string.Join(" ", word.Skip(2))).SendMessage(word[1]);
                    break;
                case "stick":
                    Find("Fixed Joystick").GetComponent<Joystick>().Drag(Number(word[1]), Number(word[2]));
                    break;
                case "keys":
                    // Math.Sign cuts each number to -1, 0 or 1, as a key would give, e.g. "keys
                    // 0.3 -5" sets Horizontal to 1 and Vertical to -1.
                    Input.axes["Horizontal"] = Math.Sign(Number(word[1]));
                    Input.axes["Vertical"] = Math.Sign(Number(word[2]));
                    break;
                case "spawn":
                    GameObject prefab = prefabs.GetValueOrDefault(word[1]) ?? throw new ArgumentException("no prefab " + word[1]);
                    // The clone is named after the prefab, e.g. "spawn Coin" prints Coin(Clone),
                    // the name later commands can use.
                    Console.WriteLine(UnityEngine.Object.Instantiate(prefab, prefab.transform.position, Quaternion.identity).name);
                    break;
                case "touch":
                case "enter":
                    GameObject a = Find(word[1]);
                    GameObject b = Find(word[2]);
                    // touch sends OnCollisionEnter with a Collision naming the other object; enter
                    // sends OnTriggerStay with the other's Collider, null if it has none. Both
                    // objects get the message, and a missing receiver prints nothing.
                    bool touch = word[0] == "touch";
                    string message = touch ? "OnCollisionEnter" : "OnTriggerStay";
                    a.SendMessage(message, touch ? new Collision(b) : b.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                    b.SendMessage(message, touch ? new Collision(a) : a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                    break;
                case "wait":
                    // Waiting runs whole frames of 0.02 s, e.g. "wait 1" runs 50 of them.
                    Engine.Wait(Number(word[1]));
                    break;
                case "show":
                    // With a name it prints that object, inactive or not, with its components;
                    // without one, the time scale and the names of the active objects.
                    Console.WriteLine(word.Length > 1 ? Find(string.Join(" ", word.Skip(1)), true).ToString()
                        : "time scale " + Time.timeScale + "\n" + string.Join(", ", Engine.scene.Where(go => go.activeSelf).Select(go => go.name)));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
            // Wakes whatever the command created or activated, so its Awake and Start have run
            // before the next command; a command that throws skips this.
            Engine.Settle();
        }
        catch (Exception e)
        {
            // Only the message is printed, so a missing word shows up as an index error.
            Console.WriteLine(e.Message);
        }
    }
}
