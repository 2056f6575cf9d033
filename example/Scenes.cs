/*
 * Builds the object trees of the Home and Page1 scenes in code whenever SceneManager reports one
 * of them loaded, and keeps the newest build of each in the static home and page1 fields so a
 * driver can press their buttons. Register has to be called before a scene is loaded, because the
 * trees are made only inside the sceneLoaded handler. Small helpers make named objects,
 * placeholder clips, blank sprites and click buttons, and AudioMaster, Preloader and Settings
 * combine them into the parts both scenes share. HomeScene wires the start page, its narration
 * slots and the two characters; PageScene wires a page with one narration clip per language and
 * character.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part for the Home scene and Page1: their objects as the scenes hold them, built from
/// the project's scripts when the scene loads. The art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Null until the Home scene has loaded once; each later load of Home replaces it with the new
    /// build.
    /// </summary>
    public static HomeScene home;
    public static PageScene page1;

    /// <summary>Builds each scene that the host knows when the engine loads it.</summary>
    public static void Register()
    {
        // The handler is added and never removed, so calling Register twice would build each scene
        // twice on every load.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Any other scene name, including the Page2 that Page1 names as its next scene, builds
            // nothing here.
            if (scene.name == "Home") home = HomeScene.Build();
            else if (scene.name == "Page1") page1 = PageScene.Build(0, "Page2");
        };
    }

    /// <summary>
    /// A null parent leaves the object at the root, and SetParent with false keeps its local
    /// values; the GameObject is returned so the caller can add the component it wants to keep.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    public static AudioClip Clip(string name, float seconds = 1f)
    {
        // Mono at 100 samples per second, so the length comes back as the seconds asked:
        // Clip("theme", 60) gives 6000 samples, 60 s. The cast truncates, so anything under 0.01 s
        // gives a clip of no samples.
        return AudioClip.Create(name, (int)(seconds * 100), 1, 100, false);
    }

    public static Sprite[] Sprites(int count)
    {
        var sprites = new Sprite[count];
        // Blank sprites told apart only by name: Sprites(2) gives sprite0 and sprite1.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = "sprite" + i };
        return sprites;
    }

    public static Button Button(string name, Transform parent, Action click)
    {
        // The Image goes on the same object, since the callers keep the button's image rather than
        // the button itself.
        Button button = Make(name, parent, typeof(Image)).AddComponent<Button>();
        button.onClick.AddListener(() => click());
        return button;
    }

    /// <summary>The Global object of the Home scene, with its RecordManager.</summary>
    public static Global MakeGlobal(params GameObject[] characters)
    {
        // RecordManager sits on the same object as Global and is added before it.
        Global global = Make("Global", null, typeof(RecordManager)).AddComponent<Global>();
        // Index 0 is Rajesh and pt, index 1 is Meera and en, the same order as the arguments
        // Program turns into indices and as the clips PageScene builds.
        global.Names = new[] { "Rajesh", "Meera" };
        global.Languages = new[] { "pt", "en" };
        // HomeScene.Build passes no characters, so this is an empty array, not null.
        global.Characters = characters;
        global.soundClip = Clip("click");
        return global;
    }

    public static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraAspectHandler>();
        return camera;
    }

    public static Music Music()
    {
        Music music = Add<Music>("Music");
        music.clip = Clip("theme", 60);
        return music;
    }

    /// <summary>Music and narration toggles, shown by the show button.</summary>
    public static AudioMaster AudioMaster(Music music, AudioSource narration, params Sound[] sounds)
    {
        AudioMaster am = Add<AudioMaster>("AudioMaster");
        am.musi = music;
        am.soun = sounds;
        // Left empty, but not null.
        am.souns = new Sounds[0];
        // Null on the Home scene; PageScene passes the page's AudioSource.
        am.narration = narration;
        am.state = Sprites(4);
        // Each of the three buttons is a child of the AudioMaster and calls one of its methods;
        // only its Image is kept.
        am.button = Button("MusicButton", am.transform, am.Toggle).image;
        am.narrationButton = Button("NarrationButton", am.transform, am.ToggleNarration).image;
        am.showButton = Button("ShowButton", am.transform, am.ToggleButtons).image;
        return am;
    }

    public static Preloader Preloader(AudioMaster am)
    {
        Preloader pl = Add<Preloader>("Preloader");
        pl.enable = new[] { Make("Spinner", pl.transform) };
        // The single Spinner object starts inactive.
        pl.enable[0].SetActive(false);
        pl.disable = new GameObject[0];
        pl.auma = am;
        return pl;
    }

    public static SettingsDialog Settings(Storytelling teller)
    {
        SettingsDialog sd = Add<SettingsDialog>("Settings");
        sd.panel = Make("Panel", sd.transform);
        // The panel, and with it every image placed under it below, starts inactive.
        sd.panel.SetActive(false);
        sd.imgDial = Add<Image>("Dialog", sd.panel.transform);
        sd.dialog = Sprites(2);
        sd.imgMusi = Add<Image>("Music", sd.panel.transform);
        sd.music = Sprites(2);
        // In the same pt, en order as Global.Languages.
        sd.langs = new[] { Add<Image>("pt", sd.panel.transform), Add<Image>("en", sd.panel.transform) };
        // Null for Home, the page's Storytelling for a page.
        sd.teller = teller;
        return sd;
    }
}

/// <summary>
/// Handles to the built Home objects, so a driver can click them without searching the scene.
/// </summary>
public class HomeScene
{
    public Global global;
    public Main main;
    public Menu menu;
    public Music music;
    public AudioMaster audioMaster;
    public Preloader preloader;
    public StartPage startPage;
    public MenuCoordinator coordinator;
    public CharacterInteraction[] characters;
    public SettingsDialog settings;
    public Button[] languages;
    public NarrationOption[] narrations;
    public InputField[] recordNames;
    public Button[] deletes;
    public Button yes, play;

    public static HomeScene Build()
    {
        var home = new HomeScene();
        Scenes.MainCamera();

        home.global = Scenes.MakeGlobal();

        home.music = Scenes.Music();
        home.menu = Scenes.Add<Menu>("Menu");
        home.menu.foreground = Scenes.Add<SpriteRenderer>("Foreground", home.menu.transform);
        home.menu.foregroundSprites = Scenes.Sprites(2);

        // The StartPage's own Sound, given the close clip, is the one the AudioMaster gets and the
        // one every narration slot is handed.
        StartPage sp = home.startPage = Scenes.Make("StartPage", null, typeof(Sound)).AddComponent<StartPage>();
        sp.GetComponent<Sound>().clip = Scenes.Clip("close");
        home.audioMaster = Scenes.AudioMaster(home.music, null, sp.GetComponent<Sound>());
        // One Preloader serves both the StartPage and the HomeScene handle.
        home.preloader = sp.pl = Scenes.Preloader(home.audioMaster);
        // Home has no Storytelling, so its settings get none.
        home.settings = Scenes.Settings(null);
        home.main = Scenes.Add<Main>("Main");
        home.main.menu = home.menu.gameObject;
        home.main.settings = home.settings;
        home.main.VersionLabel = Scenes.Add<Text>("Version");

        // Everything parented under c below starts hidden, because the container is set inactive
        // right after it is made.
        Transform c = (sp.container = Scenes.Make("Container", sp.transform)).transform;
        sp.container.SetActive(false);
        sp.background = Scenes.Make("Background", sp.transform);
        sp.background.SetActive(false);
        // The Menu object, which also holds the characters, is the StartPage's only entry to
        // disable.
        sp.disable = new[] { home.menu.gameObject };
        sp.character = new[] { Scenes.Add<Image>("Rajesh", c), Scenes.Add<Image>("Meera", c) };
        // Each language button passes its code, in the pt, en order that Program's language index
        // picks from.
        home.languages = new[] { Scenes.Button("pt", c, () => sp.SetLanguage("pt")), Scenes.Button("en", c, () => sp.SetLanguage("en")) };
        sp.language = new[] { home.languages[0].image, home.languages[1].image };
        sp.dialog = new StartPage.ImageButton { image = Scenes.Button("Dialog", c, () => sp.SetDialog(-2)).image, active = new Sprite(), inactive = new Sprite() };
        sp.label = new Text[6];
        for (int i = 0; i < sp.label.Length; i++) sp.label[i] = Scenes.Add<Text>("Label" + i, c);

        sp.narrationGroup = Scenes.Make("Narration", c);
        sp.narration = new StartPage.ImageButton[4];
        home.narrations = new NarrationOption[4];
        home.recordNames = new InputField[4];
        home.deletes = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // A copy for each pass, because a for loop's variable is shared by all the lambdas:
            // without it every Delete button would call OpenConfirmation(4).
            int slot = i;
            Image image = Scenes.Add<Image>("Slot" + i, sp.narrationGroup.transform);
            var btn = sp.narration[i] = new StartPage.ImageButton { image = image, text = Scenes.Add<Text>("Text", image.transform), active = new Sprite(), inactive = new Sprite() };
            NarrationOption option = home.narrations[i] = image.gameObject.AddComponent<NarrationOption>();
            option.sound = sp.GetComponent<Sound>();
            option.argument = i;
            option.target = sp.gameObject;
            option.action = "SetNarration";
            // Slot 0 gets no name field, placeholder or Delete button, so recordNames[0] and
            // deletes[0] stay null.
            if (i > 0)
            {
                home.recordNames[i] = image.gameObject.AddComponent<InputField>();
                // A typed name shows in the same Text that the StartPage's slot button holds.
                home.recordNames[i].textComponent = btn.text;
                btn.placeholder = Scenes.Add<Text>("Placeholder", image.transform);
                btn.delete = home.deletes[i] = Scenes.Button("Delete", image.transform, () => sp.OpenConfirmation(slot));
            }
        }

        sp.confirm = Scenes.Make("Confirm", c);
        sp.confirm.SetActive(false);
        // Only a Yes button is built; it closes the confirmation with true.
        home.yes = Scenes.Button("Yes", sp.confirm.transform, () => sp.CloseConfirmation(true));
        sp.startPanel = Scenes.Make("StartPanel", c);
        // The button Program presses after choosing a character and a language.
        home.play = Scenes.Button("Play", sp.startPanel.transform, sp.Play);

        home.coordinator = Scenes.Add<MenuCoordinator>("MenuCoordinator");
        home.coordinator.stpa = sp;
        home.characters = new CharacterInteraction[2];
        for (int i = 0; i < 2; i++)
        {
            // Children of the Menu object; index 0 is Rajesh and 1 is Meera, the index Program
            // sends OnMouseDown to.
            home.characters[i] = Scenes.Add<CharacterInteraction>(i == 0 ? "Rajesh" : "Meera", home.menu.transform);
            // Both characters share the one coordinator, which holds the StartPage.
            home.characters[i].coord = home.coordinator;
            home.characters[i].option = i;
        }
        return home;
    }
}

/// <summary>A story page: its text, its narration tracks for each language and character, and its buttons.</summary>
public class PageScene
{
    public Page page;
    public Storytelling teller;
    public Text text;
    public AudioMaster audioMaster;
    public Preloader preloader;
    public SettingsDialog settings;
    public Button home, prev, next;

    /// <summary>
    /// The index names the clips and becomes the Storytelling page, and nextScene is stored on the
    /// Page; Register passes 0 and Page2.
    /// </summary>
    public static PageScene Build(int index, string nextScene)
    {
        var ps = new PageScene();
        Scenes.MainCamera();
        ps.page = Scenes.Make("Page", null, typeof(AudioSource)).AddComponent<Page>();
        ps.page.NextScene = nextScene;
        ps.page.tracks = new Page.Dialog[2];
        string[] languages = { "pt", "en" };
        for (int l = 0; l < 2; l++)
        {
            ps.page.tracks[l].language = languages[l];
            // Names follow page, language and character: index 0 with l = 1 gives page0-en-rajesh
            // and page0-en-meera. Each clip is 20 s long, and the character order matches
            // Global.Names.
            ps.page.tracks[l].character = new[] { Scenes.Clip("page" + index + "-" + languages[l] + "-rajesh", 20), Scenes.Clip("page" + index + "-" + languages[l] + "-meera", 20) };
        }
        ps.text = Scenes.Add<Text>("Text", ps.page.transform);
        ps.teller = ps.text.gameObject.AddComponent<Storytelling>();
        ps.teller.page = index;
        ps.teller.forceLines = 5;
        // Each page builds its own Music, and an AudioMaster whose narration source is the page's
        // AudioSource, the one Program reads the clip name from.
        ps.audioMaster = ps.page.auma = Scenes.AudioMaster(Scenes.Music(), ps.page.GetComponent<AudioSource>());
        ps.preloader = ps.page.pl = Scenes.Preloader(ps.audioMaster);
        // Home, Prev and Next call the Page's own methods.
        ps.home = Scenes.Button("Home", ps.page.transform, ps.page.HomePage);
        ps.prev = Scenes.Button("Prev", ps.page.transform, ps.page.PrevPage);
        ps.next = Scenes.Button("Next", ps.page.transform, ps.page.NextPage);
        // Unlike Home, the page's settings get its Storytelling.
        ps.settings = Scenes.Settings(ps.teller);
        return ps;
    }
}
