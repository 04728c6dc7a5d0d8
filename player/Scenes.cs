// The host's part: the objects that the Unity scenes (MainScreen, GamePlay, Scores) and prefabs
// would hold, built in code with the children and fields that the scripts look up. Each button
// is named after the field that holds it, else after its handler less "_onClick".
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Player calls Register before it loads MainScreen, so all three scene builders and every prefab
/// exist before the first scene loads; the prefabs are built once here and are shared by every
/// later load.
/// </summary>
public static class Scenes
{
    /// <summary>The result canvas prefab that each round instantiates at its end.</summary>
    public static GameObject ResultCanvas { get; private set; }

    public static void Register()
    {
        // The result canvas is created before the settings prefab because each generator built
        // there keeps a reference to it; its Canvas, script, text and button are added afterwards
        // to that same object, so those references still reach them.
        GameObject resultCanvas = ResultCanvas = Host.Prefab("ResultCanvas");
        GameObject settings = SettingsPrefab(resultCanvas);

        resultCanvas.AddComponent<Canvas>();
        var results = resultCanvas.AddComponent<ResultsCanvasScript>();
        results.ModuleSettingsManager = settings;
        AddText("ResultText", resultCanvas);
        AddButton("goBack", resultCanvas, results, "goBack_onClick");

        GameObject entry = Host.Prefab("Entry");
        // Entry is the prefab for one row of the scores list; its four columns start empty, unlike
        // the title panel's columns below, which carry their own names.
        foreach (string column in new[] { "Date", "First", "Second", "Third" }) AddText(column, entry);

        Host.RegisterScene("MainScreen", MainScreen);
        // Each GamePlay load puts a new instance of the one settings prefab into the scene, with a
        // BackBlocker object beside it.
        Host.RegisterScene("GamePlay", () =>
        {
            Object.Instantiate(settings);
            Make("BackBlocker").AddComponent<BackBlocker>();
        });
        Host.RegisterScene("Scores", () => Scores(entry));
    }

    static void MainScreen()
    {
        GameObject popup = Make("ExitPopup");
        var popupCanvas = popup.AddComponent<Canvas>();
        // The popup's canvas starts disabled, so under Player's rules its text and buttons are
        // neither shown nor clickable until something enables that canvas; MainButtons gets this
        // Canvas component as exitPopup.
        popupCanvas.enabled = false;
        var exit = popup.AddComponent<ExitPopup>();
        AddText("RateText", popup, "Do you like the game? Rate it!");
        exit.btnGroup = Make("btnGroup", popup);
        exit.btnGroup.AddComponent<RectTransform>();
        exit.btnContinue = AddButton("btnContinue", exit.btnGroup, exit, "btnContinue_onClick");
        exit.btnExit = AddButton("btnExit", exit.btnGroup, exit, "btnExit_onClick");
        AddButton("RateApplication", exit.btnGroup, exit, "RateApplication");

        GameObject menu = Make("MainMenu");
        menu.AddComponent<Canvas>();
        var buttons = menu.AddComponent<MainButtons>();
        buttons.exitPopup = popupCanvas;
        buttons.btnCube = AddButton("btnCube", menu, buttons, "btnCube_onClick");
        buttons.btnRms = AddButton("btnRms", menu, buttons, "btnRms_onClick");
        // Each buy button is a child of its module button. Player.Click passes a click on to an
        // active child button, so "click btnRms" reaches buyRms while buyRms is active, and
        // reaches btnRms itself only once buyRms is hidden. btnCube has no child button, so a
        // click on it always reaches its own handler.
        buttons.buyRms = AddButton("buyRms", buttons.btnRms.gameObject, buttons, "buyRms_onClick");
        buttons.btnConcentration = AddButton("btnConcentration", menu, buttons, "btnConcentration_onClick");
        buttons.buyConcentration = AddButton("buyConcentration", buttons.btnConcentration.gameObject, buttons, "buyConcentration_onClick");
        // btnVisual, btnSpatial and btnPerceptual stay local; MainButtons holds only their buy
        // buttons.
        Button visual = AddButton("btnVisual", menu, buttons, "btnVisual_onClick");
        buttons.buyVisual = AddButton("buyVisual", visual.gameObject, buttons, "buyVisual_onClick");
        Button spatial = AddButton("btnSpatial", menu, buttons, "btnSpatial_onClick");
        buttons.buySpatial = AddButton("buySpatial", spatial.gameObject, buttons, "buySpatial_onClick");
        Button perceptual = AddButton("btnPerceptual", menu, buttons, "btnPerceptual_onClick");
        buttons.buyPerceptual = AddButton("buyPerceptual", perceptual.gameObject, buttons, "buyPerceptual_onClick");

        Make("DisableScreenTimeout").AddComponent<DisableScreenTimeout>();
        Make("Purchaser").AddComponent<Purchaser>();
    }

    static void Scores(GameObject entry)
    {
        GameObject header = Make("Header");
        header.AddComponent<Canvas>();
        var headerScript = header.AddComponent<scoreHeader>();
        AddButton("backButton", header, headerScript, "backButton_onClick");
        AddButton("leaderboard", header, headerScript, "leaderboard_onClick");

        GameObject page = Make("ScoresPage");
        page.AddComponent<Canvas>();
        var manager = page.AddComponent<ScoresPageManager>();
        manager.TitlePanel = Make("TitlePanel", page).transform;
        // Each title column's text is its own name, e.g. the Date column reads "Date".
        foreach (string column in new[] { "Date", "First", "Second", "Third" }) AddText(column, manager.TitlePanel.gameObject, column);
        // The list order button calls InvertButton, and the manager keeps its GameObject rather
        // than the Button.
        manager.butnListOrder = AddButton("butnListOrder", page, manager, "InvertButton").gameObject;
        AddButton("leaderBoard", page, manager, "leaderBoard_onClick");
        manager.Content = Make("Content", page);
        // Entry is the prefab built in Register, so every load of Scores gets the same one.
        manager.Entry = entry;
    }

    static GameObject SettingsPrefab(GameObject resultCanvas)
    {
        // Builds the settings canvas that GamePlay instantiates: option texts and three dropdowns,
        // the realism toggle, the start, back and scores buttons, and six master prefabs, each
        // tied to its module's generator prefab.
        GameObject prefab = Host.Prefab("ModulSettingManager");
        prefab.AddComponent<Canvas>();
        var manager = prefab.AddComponent<ModulSettingManager>();
        // One background sprite per module, in the order cube, rms, concentration, visual,
        // spatial, perceptual, so backgrounds[0] belongs to cube and backgrounds[5] to perceptual.
        foreach (string module in new[] { "cube", "rms", "concentration", "visual", "spatial", "perceptual" })
            manager.backgrounds.Add(new Sprite(module + "Background"));
        manager.bgImage = Make("bgImage", prefab).AddComponent<Image>();
        manager.firstOptionText = AddText("firstOptionText", prefab);
        manager.firstDrop = Make("firstDrop", prefab).AddComponent<Dropdown>();
        manager.secondOptionText = AddText("secondOptionText", prefab);
        manager.secondDrop = Make("secondDrop", prefab).AddComponent<Dropdown>();
        manager.thirdOptionText = AddText("thirdOptionText", prefab);
        manager.thirdDrop = Make("thirdDrop", prefab).AddComponent<Dropdown>();
        AddText("RealisticText", prefab, "Realistic");
        // The toggle calls toggleRealistic each time its value changes.
        Make("Toggle", prefab).AddComponent<Toggle>().onValueChanged.AddCall(manager, "toggleRealistic");
        manager.WarningPanel = Make("WarningPanel", prefab);
        AddButton("startModule", prefab, manager, "startModule");
        AddButton("back", prefab, manager, "back_onClick");
        AddButton("scores", prefab, manager, "scores_onClick");

        // The masters are separate prefabs, not children of the settings prefab. The rms and
        // visual generators are bare prefabs with no components or children, unlike the other
        // four.
        manager.cubeMaster = Master<CubeMaster>("CubeMaster");
        manager.cubeMaster.GetComponent<CubeMaster>().CubeGenerator = CubeGenerator(resultCanvas);
        manager.rmsMaster = Master<RmsMaster>("RmsMaster");
        manager.rmsMaster.GetComponent<RmsMaster>().rmsGenerator = Host.Prefab("RmsGenerator");
        manager.concetrationMaster = Master<ConcentrationMaster>("ConcentrationMaster");
        manager.concetrationMaster.GetComponent<ConcentrationMaster>().concentrationGenerator = ConcentrationGenerator(resultCanvas);
        manager.visualMaster = Master<VisualMaster>("VisualMaster");
        manager.visualMaster.GetComponent<VisualMaster>().visualGenerator = Host.Prefab("VisualGenerator");
        manager.spatialMaster = Master<SpatialMaster>("SpatialMaster");
        manager.spatialMaster.GetComponent<SpatialMaster>().SpatialGenerator = SpatialGenerator(resultCanvas);
        manager.perceptualMaster = Master<PerceptualMaster>("PerceptualMaster");
        manager.perceptualMaster.GetComponent<PerceptualMaster>().perceptualGenerator = PerceptualGenerator(resultCanvas);
        return prefab;
    }

    static GameObject Master<T>(string name) where T : MonoBehaviour
    {
        GameObject master = Host.Prefab(name);
        // Each of the six masters gets the "GameMaster" tag.
        master.tag = "GameMaster";
        master.AddComponent<T>();
        return master;
    }

    static GameObject CubeGenerator(GameObject resultCanvas)
    {
        GameObject generator = Host.Prefab("CubeGenerator");
        var cube = generator.AddComponent<CubeGenerator>();
        var clips = new List<AudioClip>();
        // audioFiles[0] is the start cue; audioFiles[1] to audioFiles[6] follow the face order
        // top, bottom, left, right, back, front, the same order as the answer buttons below.
        foreach (string cue in new[] { "start", "top", "bottom", "left", "right", "back", "front" }) clips.Add(new AudioClip(cue, 1f));
        cube.audioFiles = clips.ToArray();
        cube.output = new AudioMixerGroup();

        // The answer canvas is its own prefab, handed to the generator, and it points back at the
        // generator prefab and at the result canvas.
        GameObject answers = Host.Prefab("CubeAnswerCanvas");
        answers.AddComponent<Canvas>();
        var buttons = answers.AddComponent<CubeAnswerButtons>();
        buttons.resultCanvas = resultCanvas;
        buttons.cubeGenerator = generator;
        foreach (string face in new[] { "btnTop", "btnBottom", "btnLeft", "btnRight", "btnBack", "btnFront" })
            AddButton(face, answers, buttons, face + "_onClick");
        cube.answerCanvas = answers;
        return generator;
    }

    static GameObject ConcentrationGenerator(GameObject resultCanvas)
    {
        GameObject prefab = Host.Prefab("ConcentrationGenerator");
        var generator = prefab.AddComponent<TriangleQuestionGenerator>();
        // Unlike the other modules' answer canvases, the question and button canvases are children
        // of the concentration generator prefab, and the generator holds their Canvas components.
        GameObject questions = Make("questionCanvas", prefab);
        generator.questionCanvas = questions.AddComponent<Canvas>();
        generator.firstQuestion = AddText("firstQuestion", questions);
        generator.secondQuestion = AddText("secondQuestion", questions);

        GameObject buttonsObject = Make("buttonsCanvas", prefab);
        generator.buttonsCanvas = buttonsObject.AddComponent<Canvas>();
        var answers = buttonsObject.AddComponent<ConcentrationAnswerButton>();
        answers.resultCanvas = resultCanvas;
        answers.btnUp = AnswerButton("btnUp", buttonsObject, answers);
        answers.btnMid = AnswerButton("btnMid", buttonsObject, answers);
        answers.btnBottom = AnswerButton("btnBottom", buttonsObject, answers);
        // Only btnMid starts interactable; "click btnUp" or "click btnBottom" prints "not
        // interactable" until a handler changes that.
        answers.btnUp.interactable = false;
        answers.btnBottom.interactable = false;

        generator.triangleGO = Host.Prefab("Triangle");
        generator.triangleGO.tag = "Triangle";
        generator.triangleGO.AddComponent<SpriteRenderer>();
        generator.sprites = new Sprite[5];
        // sprites[n] is the sprite for n dots, n from 0 to 4.
        for (int dots = 0; dots < 5; dots++) generator.sprites[dots] = new Sprite("dots" + dots);
        return prefab;
    }

    /// <summary>A press calls btnGeneralDown with the button itself, then btnGeneralUp.</summary>
    static Button AnswerButton(string name, GameObject parent, ConcentrationAnswerButton answers)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // The button itself is passed as the argument, so the one btnGeneralDown handler shared by
        // all three answer buttons receives the button that was pressed.
        button.onClick.AddCall(answers, "btnGeneralDown", button);
        button.onClick.AddCall(answers, "btnGeneralUp");
        return button;
    }

    /// <summary>
    /// "btn" + Numbers[k] names the button for answer k + 1: spatial uses all ten, perceptual only
    /// the first eight.
    /// </summary>
    static readonly string[] Numbers = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

    static GameObject SpatialGenerator(GameObject resultCanvas)
    {
        GameObject prefab = Host.Prefab("SpatialGenerator");
        var generator = prefab.AddComponent<SpatialGenerator>();
        generator.places = new GameObject[10];
        for (int place = 0; place < 10; place++)
        {
            // places[k] is named place(k + 1) and stands for answer k + 1: when SpatialGenerator
            // draws 7 it activates places[6], "place7". All start hidden, so only the drawn place
            // shows.
            generator.places[place] = Make("place" + (place + 1), prefab);
            generator.places[place].AddComponent<SpriteRenderer>().sprite = new Sprite("place" + (place + 1));
            generator.places[place].SetActive(false);
        }

        GameObject answers = Host.Prefab("SpatialAnswerCanvas");
        answers.AddComponent<Canvas>();
        var buttons = answers.AddComponent<SpatialAnswerButtons>();
        buttons.SpatialGenerator = prefab;
        buttons.ResultCanvas = resultCanvas;
        foreach (string number in Numbers) AddButton("btn" + number, answers, buttons, "btn" + number + "_onClick");
        generator.answerCanvas = answers;
        return prefab;
    }

    static GameObject PerceptualGenerator(GameObject resultCanvas)
    {
        GameObject prefab = Host.Prefab("PerceptualGenerator");
        var generator = prefab.AddComponent<PerceptualGenerator>();
        generator.clocks = new Clock[4];
        for (int i = 0; i < 4; i++) generator.clocks[i] = ClockObject("clock" + (i + 1), prefab);

        GameObject answers = Host.Prefab("PerceptualAnswerCanvas");
        answers.AddComponent<Canvas>();
        var buttons = answers.AddComponent<PerceptualAnswerButtons>();
        buttons.PerceptualGenerator = prefab;
        buttons.ResultCanvas = resultCanvas;
        // Eight buttons, btnOne to btnEight, matching the eight handlers of
        // PerceptualAnswerButtons.
        for (int i = 0; i < 8; i++) AddButton("btn" + Numbers[i], answers, buttons, "btn" + Numbers[i] + "_onClick");
        generator.answerCanvas = answers;
        return prefab;
    }

    /// <summary>
    /// Circle (child 0) and Rectangle (child 1), each hidden at first with a frame, a background,
    /// slots 2 to 9 (a hidden cover, then a label) and the hand (child 10).
    /// </summary>
    public static Clock ClockObject(string name, GameObject parent)
    {
        GameObject root = Make(name, parent);
        var clock = root.AddComponent<Clock>();
        // Creation order sets the child indices: Circle becomes child 0 and Rectangle child 1.
        clock.Circle = ClockFace("Circle", root);
        clock.Rectangle = ClockFace("Rectangle", root);
        return clock;
    }

    static GameObject ClockFace(string name, GameObject clock)
    {
        GameObject face = Make(name, clock);
        // Children are made in the order Frame (0), Background (1), slots 2 to 9, Hand (10).
        // Player.DescribeClock reads the background as child 1, each label as child 1 of its slot
        // and the hand as child 10, so adding a child before these would shift all of those
        // indices.
        Renderer frame = Make("Frame", face).AddComponent<Renderer>();
        frame.tag = "PerceptualFrameColor";
        // Only the frame gets a colour here, black.
        frame.material.color = Color.black;
        Make("Background", face).AddComponent<Renderer>().tag = "PerceptualBackgroundColor";
        // slot runs from 2 to 9, eight slots, so each slot's number equals its child index.
        for (int slot = 2; slot < 10; slot++)
        {
            GameObject slotObject = Make("slot" + slot, face);
            // Each cover is child 0 of its slot and starts hidden; the label is child 1 and starts
            // active, with a TextMesh for its number.
            Make("Cover", slotObject).AddComponent<Renderer>().gameObject.SetActive(false);
            GameObject label = Make("Label", slotObject);
            label.AddComponent<Renderer>();
            label.AddComponent<TextMesh>();
        }
        Make("Hand", face).AddComponent<Renderer>();
        // The face is hidden only after its children are built; Player describes a clock only
        // while one of its faces is active, looking at Rectangle first.
        face.SetActive(false);
        return face;
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // With no parent the object stays a root object.
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static Text AddText(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button AddButton(string name, GameObject parent, Object target, string method)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // The handler is given as a method name on target, so renaming a handler means changing
        // the string passed in here.
        button.onClick.AddCall(target, method);
        return button;
    }
}
