// The host's part: builds what the Unity scene holds, with blank placeholder art, and wires it as
// the inspector would. The program and the tests both build it.
using System.Collections.Generic;
using System.Linq;
using Dogs.Description;
using Dogs.Events;
using Dogs.Movement;
using Dogs.Procedural;
using Dogs.RNG;
using Dogs.Selection;
using Dogs.Spawning;
using Dogs.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene
{
    public readonly Camera camera;
    public readonly MainMenuUI menu;
    public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    public readonly List<TMP_Text> texts = new List<TMP_Text>();
    public readonly TMP_Text cash, timerText, posterText, windowText, hatStatus;
    public readonly MoneyData money = ScriptableObject.CreateInstance<MoneyData>();
    public readonly HatManager hats = ScriptableObject.CreateInstance<HatManager>();
    public readonly PosterMovementUI poster;
    public readonly DogGenerator generator;
    public readonly GameObject dogPrefab;
    public readonly Transform[] spawnPoints;
    public bool quit;
    readonly UI ui;

    public Scene()
    {
        Engine.Reset();
        Application.quitting += () => quit = true;
        RenderSettings.skybox = new Material();

        camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 2, -30);
        camera.transform.forward = Vector3.back;
        CameraMovement edgeTurn = camera.gameObject.AddComponent<CameraMovement>();
        edgeTurn.screenEdgeSize = 50;
        edgeTurn.sensitivity = 30;
        edgeTurn.enabled = false;

        menu = new GameObject("Menu").AddComponent<MainMenuUI>();
        menu.mainCamera = camera.gameObject;
        menu.cameraSpeed = 5;
        menu.canvasCameraPositions = new[] { Point(0, 2, -30), Point(10, 2, -30) };
        menu.canvasesLook = new[] { Point(0, 2, -40), Point(20, 2, -30), Point(10, 2, -40), Point(10, 2, -20) };
        menu.gameCameraPositions = new[] { Point(-10, 8, -10) };
        menu.gameLook = new[] { Point(0, 0, 0) };
        menu.panelBlocker = new GameObject("Panel Blocker");

        GameObject wanted = menu.wantedPoster = new GameObject("Wanted Poster");
        Animator posterAnim = wanted.AddComponent<Animator>();
        posterText = Text("Poster", wanted.transform);
        PosterData posterData = wanted.AddComponent<PosterData>();
        Engine.Set(posterData, "text", posterText);
        poster = wanted.AddComponent<PosterMovementUI>();
        Engine.Set(poster, "anim", posterAnim);
        AnimSetValue wantedValue = wanted.AddComponent<AnimSetValue>();
        Engine.Set(wantedValue, "parameterName", "Wanted");

        cash = Text("Cash");
        cash.gameObject.AddComponent<DisplayCash>().Money = money;

        hats.hats = new[] { MakeHat("Top Hat"), MakeHat("Party Hat"), MakeHat("Crown") };
        Hat catHat = MakeHat("Cat");
        catHat.prefab.AddComponent<catEventEmitter>();

        CaseOpening caseOpening = new GameObject("Case").AddComponent<CaseOpening>();
        caseOpening.Money = money;
        caseOpening.HatsManager = hats;
        caseOpening.casePrice = 10;
        caseOpening.unboxingPosition = Point(10, 2, -34);
        caseOpening.hatStatusText = hatStatus = Text("Hat Status");
        hatStatus.gameObject.SetActive(false);

        dogPrefab = Engine.Prefab(new GameObject("Dog"));
        SphereCollider dogCollider = dogPrefab.AddComponent<SphereCollider>();
        dogCollider.center = new Vector3(0, 0.5f, 0);
        dogCollider.radius = 0.6f;
        dogPrefab.AddComponent<Rigidbody>();
        dogPrefab.AddComponent<NavMeshAgent>();
        Engine.Set(dogPrefab.AddComponent<MoveRandomly>(), "anim", dogPrefab.AddComponent<Animator>());
        SpawnRandomHat hatSpawner = dogPrefab.AddComponent<SpawnRandomHat>();
        Engine.Set(hatSpawner, "allHats", hats);
        Engine.Set(hatSpawner, "catHat", catHat);
        Engine.Set(hatSpawner, "offset", new Vector3(0, 1.2f, 0));
        dogPrefab.AddComponent<playRandomProfile>();

        BodyPart[] bodies = Parts("Long Body", "Round Body");
        foreach (BodyPart body in bodies)
        {
            Transform root = body.prefab.transform;
            BodyConnections points = body.prefab.AddComponent<BodyConnections>();
            points.earPosition = new[] { Point(-0.15f, 1, 0.5f, root), Point(0.15f, 1, 0.5f, root) };
            points.headPosition = Point(0, 0.8f, 0.5f, root);
            points.tailPosition = Point(0, 0.6f, -0.5f, root);
            points.collarPosition = Point(0, 0.6f, 0.4f, root);
            points.frontLegs = new[] { Point(-0.2f, 0.3f, 0.4f, root), Point(0.2f, 0.3f, 0.4f, root) };
            points.backLegs = new[] { Point(-0.2f, 0.3f, -0.4f, root), Point(0.2f, 0.3f, -0.4f, root) };
        }

        StringArray names = ScriptableObject.CreateInstance<StringArray>();
        names.values = new[] { "Biscuit", "Rex", "Luna", "Daisy", "Max", "Pepper" };
        SpriteArray images = ScriptableObject.CreateInstance<SpriteArray>();
        images.values = new[] { new Sprite(), new Sprite() };
        DogInformationManager descriptions = ScriptableObject.CreateInstance<DogInformationManager>();
        descriptions.descriptions = new[] { "Loves belly rubs", "Afraid of cats", "Chews slippers", "Barks at the postman" }
            .Select(text => { DogDescription d = ScriptableObject.CreateInstance<DogDescription>(); d.description = text; return d; }).ToArray();

        generator = new GameObject("Dog Generator").AddComponent<DogGenerator>();
        Engine.Set(generator, "dogPrefab", dogPrefab);
        Engine.Set(generator, "bodies", bodies);
        Engine.Set(generator, "ears", Parts("Floppy Ears", "Pointy Ears"));
        Engine.Set(generator, "heads", Parts("Short Snout", "Long Snout"));
        Engine.Set(generator, "tails", Parts("Curly Tail", "Stubby Tail"));
        Engine.Set(generator, "frontLegs", Parts("Short Front Legs", "Long Front Legs"));
        Engine.Set(generator, "backLegs", Parts("Short Back Legs", "Long Back Legs"));
        Engine.Set(generator, "collars", Parts("Red Collar", "Blue Collar"));
        Engine.Set(generator, "names", names);
        Engine.Set(generator, "images", images);
        Engine.Set(generator, "descriptions", descriptions);

        // Made before the selector so it updates first and the selector hovers over this frame's hit.
        MouseRaycast mouse = new GameObject("Mouse Raycast").AddComponent<MouseRaycast>();
        DogSelector selector = new GameObject("Dog Selector").AddComponent<DogSelector>();
        DogWindow window = new GameObject("Dog Window").AddComponent<DogWindow>();
        windowText = Text("Dog Window Text", window.transform);
        Engine.Set(window, "descriptionWindow", windowText.gameObject);
        Engine.Set(window, "text", windowText);
        Wire<GameObjectEvent>(selector, "onDogHover").AddListener(window.OnHover);
        Wire<UnityEvent>(selector, "onUnselect").AddListener(window.OnUnselect);

        Timer timer = new GameObject("Timer").AddComponent<Timer>();
        timer.selector = selector;
        timer.startCountdownTime = 30;
        timer.timerText = timerText = Text("Timer");
        timerText.gameObject.SetActive(false);

        UnityAction endRound = timer.StopCountdown;
        endRound += () => selector.CanSelect(false);
        endRound += () => wantedValue.SetBool(false);
        endRound += menu.StopPlayingAmbience;
        endRound += menu.CompleteGame;
        GameObjectEvent success = Wire<GameObjectEvent>(selector, "onDogSuccess");
        success.AddListener(window.OnSelect);
        success.AddListener(dog => { money.CreateReward(); money.AddingCash(); endRound(); });
        UnityEvent fail = Wire<UnityEvent>(selector, "onDogFail");
        fail.AddListener(window.OnUnselect);
        fail.AddListener(endRound);

        Spawning spawning = new GameObject("Spawning").AddComponent<Spawning>();
        spawnPoints = new[] { Point(3, 0, 0), Point(-3, 0, 0), Point(0, 0, 3), Point(0, 0, -3) };
        Engine.Set(spawning, "spawnPoints", spawnPoints);
        Wire<Vector3Event>(spawning, "onSpawn").AddListener(generator.SpawnDog);
        DogDataEvent onMainDog = Wire<DogDataEvent>(generator, "onMainDog");
        onMainDog.AddListener(selector.SetMainDog);
        onMainDog.AddListener(posterData.UpdatePoster);

        Wire<RaycastHitEvent>(mouse, "onRaycastHit").AddListener(selector.GetRaycastHit);
        Wire<UnityEvent>(mouse, "onClick").AddListener(selector.OnClick);

        ui = new GameObject("UI").AddComponent<UI>();
        AddButton("play", menu.PlayGame, () => wantedValue.SetBool(true), generator.ClearDogs, spawning.InvokeSpawning,
            timer.ResetCountdown, timer.StartCountdown, () => selector.CanSelect(true));
        AddButton("job", menu.JobMenuPosition);
        AddButton("shop", menu.ShopMenuPosition);
        AddButton("credits", menu.CreditMenuPosition);
        AddButton("back", menu.MainMenuPosition);
        caseOpening.buyButton = AddButton("buy", caseOpening.OpenCase);
        AddButton("exit", menu.ExitGame);
    }

    /// <summary>
    /// Where a dog shows on the screen: the middle of its collider.
    /// </summary>
    public Vector3 ScreenPoint(Transform dog) => camera.WorldToScreenPoint(dog.position + dog.GetComponent<SphereCollider>().center);

    static Transform Point(float x, float y, float z, Transform parent = null)
    {
        Transform point = new GameObject("Point").transform;
        point.parent = parent;
        point.position = new Vector3(x, y, z);
        return point;
    }

    TMP_Text Text(string name, Transform parent = null)
    {
        TMP_Text text = new GameObject(name).AddComponent<TMP_Text>();
        text.transform.parent = parent;
        texts.Add(text);
        return text;
    }

    static BodyPart[] Parts(params string[] names) => names.Select(name =>
    {
        BodyPart part = ScriptableObject.CreateInstance<BodyPart>();
        part.partName = name;
        part.prefab = Engine.Prefab(new GameObject(name));
        return part;
    }).ToArray();

    static Hat MakeHat(string name)
    {
        Hat hat = ScriptableObject.CreateInstance<Hat>();
        hat.name = name;
        hat.prefab = Engine.Prefab(new GameObject(name));
        return hat;
    }

    static E Wire<E>(object target, string field) where E : new()
    {
        E unityEvent = new E();
        Engine.Set(target, field, unityEvent);
        return unityEvent;
    }

    Button AddButton(string name, params UnityAction[] calls)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(ui.Clicked);
        foreach (UnityAction call in calls)
            button.onClick.AddListener(call);
        buttons[name] = button;
        return button;
    }
}
