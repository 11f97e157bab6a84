// The stand-in of the game's Unity scene and prefabs, built in code and blank: the objects and components
// that the scripts look up, with placeholders for the art. Shared by the Player and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// FillEmptyFields gives every empty GameObject[] field this many placeholders, named after the
    /// field with the index appended, e.g. dungeonNameTexts0 to dungeonNameTexts19; AddLabels reads
    /// up to nine of them, so this count must stay at or above the largest label count.
    /// </summary>
    const int placeholderArrayLength = 20; // longer than any index the scripts use

    /// <summary>
    /// Each type is added to the single GameManager object in this order, and then its empty fields
    /// are filled; GetComponent calls on GameManager find a sibling because its type is listed
    /// here.
    /// </summary>
    public static readonly Type[] gameManagerComponents =
    {
        typeof(MenuManager), typeof(LevelControl), typeof(Graphics1), typeof(CARDS), typeof(LevelsData),
        typeof(LogicHelperMethods), typeof(LogicPowers), typeof(LogicNewRoom), typeof(LogicCardChangesAfterMovement),
        typeof(LogicNewCard_3_3), typeof(LogicNewCard_4_4),
        typeof(KnightLogicCollision), typeof(MageLogicCollision), typeof(VikingLogicCollision), typeof(AssassinsLogicCollision),
        typeof(VampireLogicCollision), typeof(CactusLogicCollision), typeof(ThiefLogicCollision), typeof(BlacksmithLogicCollision),
        typeof(AlchemistLogicCollision),
        typeof(LogicCheckForThreeCoinsInARow), typeof(POWERS), typeof(Sound), typeof(Achievements),
        typeof(CheckForUnlocks), typeof(Tutorial), typeof(SwipeControl), typeof(CardDimentions), typeof(CloudSaveLoad),
        typeof(PlayGameScript), typeof(IAP), typeof(TransltionData), typeof(AudioSource)
    };

    // the components that only a scene adds, each on a placeholder of its own
    static readonly Type[] sceneOnlyComponents =
    {
        typeof(Version), typeof(SharpText), typeof(ConstantRotation), typeof(SetSortingLayerForMeshRednerer),
        typeof(ParticleAttractorSpeed), typeof(ParticleAttractorTime)
    };

    // placeholders that the scripts treat as parts of another object: the scene holds them as its children
    static readonly (string child, string parent)[] children =
    {
        ("LogInPanel", "gameOverWithScorePanel"), ("SendingScorePanel", "gameOverWithScorePanel"),
        ("LeaderboardPanel", "gameOverWithScorePanel"), ("hiddenAccountPanel", "gameOverWithScorePanel"),
        ("leaderboardLoginPanel", "leaderboardScreen"), ("leaderboardLoadingPanel", "leaderboardScreen"),
        ("preferencesLogInToSaveOrLoadPanel", "preferencesScreen"),
        ("gameOverNoInternetConnectionText", "SendingScorePanel"), ("leaderboardNoInternetConntectionText", "leaderboardLoadingPanel")
    };

    /// <summary>
    /// Set anew by each Build; it holds the object that carries every component of
    /// gameManagerComponents.
    /// </summary>
    public static GameObject gameManager;

    // Empties the engine, then builds the scene and runs its Awake and OnEnable messages, as a scene load does.
    public static MenuManager Build()
    {
        Host.Reset();
        Graphics1.cardsGameObjectList.Clear(); // the game's statics start anew with the player
        LevelControl.cardDataInQueToInteract = null;
        IAP.m_StoreController = null;
        // Signs out of Play Games so that a sign-in from an earlier build does not carry into this
        // one.
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();

        // Prefabs are registered between BeginPrefab and EndPrefab under the paths that
        // Resources.Load is given; "Prefabs/ArrowTrailPrefab" is the one that
        // CardGraphics.ShootArrowTrailAtThisCard instantiates.
        Host.BeginPrefab();
        Host.RegisterPrefab("Prefabs/CardPrefab", BuildCardPrefab());
        GameObject unlocked = new GameObject("BasicUnlockedPrefab");
        // The initializer parents the new Text object to the prefab's root, so the prefab carries
        // it as a child with its own TextMesh and renderers.
        AddRenderComponents(new GameObject("Text") { transform = { parent = unlocked.transform } });
        Host.RegisterPrefab("Prefabs/AchievementsAndUnlocks/BasicUnlockedPrefab", unlocked);
        GameObject arrowTrail = new GameObject("ArrowTrailPrefab");
        arrowTrail.AddComponent<ParticleSystem>();
        arrowTrail.AddComponent<TrailRenderer>();
        // CardGraphics sets timeToMove and target on this component of each instance, so the
        // prefab must carry it.
        arrowTrail.AddComponent<MoveGamobjectToTarget>();
        Host.RegisterPrefab("Prefabs/ArrowTrailPrefab", arrowTrail);
        Host.EndPrefab();

        Host.BeginScene();
        // The MainCamera tag is what Unity's Camera.main looks up.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        camera.AddComponent<CameraAspectScript>();

        gameManager = new GameObject("GameManager");
        // ToList adds every listed component before the first field is filled; each null public
        // GameObject, GameObject[], Transform and Font field then gets a root placeholder named
        // after the field, and the GameObject.Find calls below depend on those names.
        foreach (Component component in gameManagerComponents.Select(type => gameManager.AddComponent(type)).ToList())
        {
            FillEmptyFields(component, null);
        }
        // Runs after the fill, which gives battlePowerIcons its placeholders when it starts empty;
        // each icon then gets a PowerData.
        foreach (GameObject powerIcon in gameManager.GetComponent<LogicPowers>().battlePowerIcons)
        {
            powerIcon.AddComponent<PowerData>();
        }
        MenuManager menuManager = gameManager.GetComponent<MenuManager>();
        // The main menu's placeholder starts as the active screen.
        menuManager.activeScreen = menuManager.mainMenuScreen;
        foreach ((string child, string parent) in children)
        {
            // Both names must be field names filled above: GameObject.Find returns null for an
            // unknown name, and the .transform access then throws; e.g. LogInPanel moves under
            // gameOverWithScorePanel.
            GameObject.Find(child).transform.parent = GameObject.Find(parent).transform;
        }

        // The transition object is a placeholder, so it already has the Animator that
        // AddRenderComponents gives every placeholder.
        GameObject transition = menuManager.cameraBlackObjectForTransitions;
        transition.AddComponent<ScriptToHandleAnimationEvents>();
        // The clip is half a second long, with CamerSceneTransitionFinished fired at 0.25 s,
        // halfway through.
        AddClip(transition.GetComponent<Animator>(), "Transition", 0.5f, new[] { (0.25f, "CamerSceneTransitionFinished") });
        foreach (GameObject text in new[] { menuManager.gameOverPreviousHighScoreText1, menuManager.gameOverPreviousHighScoreText2 })
        {
            // Both previous-high-score texts get a SharpTextOnStart pointed at their own TextMesh.
            text.AddComponent<SharpTextOnStart>().textMesh = text.GetComponent<TextMesh>();
        }

        // the scene's labels: each shows its text's code in the language and lies on its screen
        AddLabels(menuManager.dungeonNameTexts, 5, 901, menuManager.selectDungeonScreen);
        // Codes continue from the first row: the five dungeon names take 901 to 905, these four
        // take 906 to 909, and the nine achievement names take 1001 to 1009.
        AddLabels(menuManager.dungeonNameTexts2, 4, 906, menuManager.selectDungeonScreen2);
        AddLabels(menuManager.achievementsNames, 9, 1001, menuManager.achievementsScreen);
        menuManager.cardInfoPanelDescriptionText.AddComponent<Wrapping>().maxNumberOfSymbolsInALine = 28;

        foreach (Type type in sceneOnlyComponents)
        {
            // Each holder is a root object named after its type, e.g. "Version"; its TextMesh from
            // AddRenderComponents is what SharpText receives, and the ParticleSystem serves the
            // attractors.
            GameObject holder = Placeholder(type.Name, null);
            holder.AddComponent<ParticleSystem>();
            Component component = holder.AddComponent(type);
            // the values the scene gives them; the particles below the board fly up to the gold counter
            if (component is SharpText sharpText)
            {
                sharpText.textMesh = holder.GetComponent<TextMesh>();
                sharpText.sizeInUnits = 3f;
            }
            else if (component is ConstantRotation constantRotation)
            {
                constantRotation.degreesInSecond = 90f;
            }
            else if (component is ParticleAttractorSpeed attractorSpeed)
            {
                attractorSpeed.target = menuManager.goldText.transform;
                // A y of -4 lies below the board: the bottom row of a 3x3 board sits at -0.4 -
                // 1.65 = -2.05 in CardDimentions.
                holder.transform.position = new Vector3(0, -4f, 0);
            }
            else if (component is ParticleAttractorTime attractorTime)
            {
                attractorTime.target = menuManager.goldText.transform;
                holder.transform.position = new Vector3(0, -4f, 0);
            }
            // Runs after the values above are set, and FillEmptyFields skips non-null fields, so
            // the gold counter transform given as target is kept rather than replaced by a
            // placeholder.
            FillEmptyFields(component, null);
        }
        Host.EndScene();
        return menuManager;
    }

    /// <summary>
    /// Label i gets text code firstTextCode + i and moves under the screen; count must not exceed
    /// labels.Length, which is 20 when the array was filled here, or the index throws.
    /// </summary>
    static void AddLabels(GameObject[] labels, int count, int firstTextCode, GameObject screen)
    {
        for (int i = 0; i < count; i++)
        {
            labels[i].transform.parent = screen.transform;
            labels[i].AddComponent<TextController111>().textCode = firstTextCode + i;
        }
    }

    /// <summary>
    /// Builds the template that each card is instantiated from: the root holds the frame renderer,
    /// CardGraphics and mouse input, and a child carries the Animator that plays every card clip.
    /// </summary>
    static GameObject BuildCardPrefab()
    {
        GameObject card = new GameObject("CardPrefab") { tag = "CardObject" };
        AddRenderComponents(card);
        GameObject animations = new GameObject("ObjectForAnimations") { transform = { parent = card.transform } };
        Animator animator = animations.AddComponent<Animator>();
        // The animation-event script sits on the same child as the Animator, where the clips'
        // events are delivered.
        animations.AddComponent<ScriptToHandleAnimationEvents>();
        CardGraphics cardGraphics = card.AddComponent<CardGraphics>();
        cardGraphics.objectForAnimationsAnimator = animator;
        card.AddComponent<ScriptToHandleMouseInput>();
        // The card's transform is given as parent, so the picture, texts and arrows become
        // children of the prefab and are copied with each instance; objectForAnimationsAnimator,
        // set just above, is left as it is.
        FillEmptyFields(cardGraphics, card.transform);
        // the prefab's art: the tutorial's arrows, hidden until shown
        foreach (GameObject arrow in new[] { cardGraphics.arrowUp, cardGraphics.arrowRight, cardGraphics.arrowDown, cardGraphics.arrowLeft })
        {
            // The arrows are placeholders with SpriteRenderers from AddRenderComponents;
            // ShowArrowForAWhile turns them on for a few seconds.
            arrow.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/UI/TUTORIAL_ARROW");
            arrow.SetActive(false);
        }
        cardGraphics.messageText.SetActive(false);
        // the card's clips: the appear at the start has no StartAppearing, as no move has been made
        AddClip(animator, "AppearAtStart", 0.3f, new (float, string)[0]);
        AddClip(animator, "Appear", 0.3f, new[] { (0f, "StartAppearing") });
        // The FinishDying2 event lands at 0.45 s, just before the 0.5 s clip ends.
        AddClip(animator, "Dying", 0.5f, new[] { (0.45f, "FinishDying2") });
        // Both changes fire their event at 0.2 s, the middle of a 0.4 s clip.
        AddClip(animator, "CHANGED", 0.4f, new[] { (0.2f, "UpdateCardVisualsAtRebirth") });
        AddClip(animator, "CHANGE_MAIN_SPRITE_BY_MAKING_IT_SMALL_AND_LARGE", 0.4f, new[] { (0.2f, "ChangeMainSprite") });
        return card;
    }

    // the stand-in of an .anim file: a clip for a trigger, with its animation events
    public static void AddClip(Animator animator, string trigger, float length, (float time, string function)[] events)
    {
        // The controller is created with the first clip; later calls add to it, and a second clip
        // for the same trigger replaces the first.
        if (animator.runtimeAnimatorController == null)
        {
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
        }
        animator.runtimeAnimatorController.clipsByTrigger[trigger] = new AnimationClip
        {
            length = length,
            events = events.Select(e => new AnimationEvent { time = e.time, functionName = e.function }).ToArray()
        };
    }

    /// <summary>
    /// Every placeholder gets these, so a script's GetComponent for a sprite renderer, text mesh,
    /// animator or 2D collider finds one, whatever the object stands for.
    /// </summary>
    static void AddRenderComponents(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<TextMesh>();
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// A null parent makes the object a root object.
    /// </summary>
    static GameObject Placeholder(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        AddRenderComponents(go);
        return go;
    }

    // every public GameObject, GameObject[], Font and Transform field left empty gets a blank placeholder named after it
    static void FillEmptyFields(Component component, Transform parent)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Anything already set, by a field initializer or by Build before the call, is kept.
            if (field.GetValue(component) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(component, Placeholder(field.Name, parent));
            }
            else if (field.FieldType == typeof(Transform))
            {
                field.SetValue(component, Placeholder(field.Name, parent).transform);
            }
            else if (field.FieldType == typeof(GameObject[]))
            {
                field.SetValue(component, Enumerable.Range(0, placeholderArrayLength).Select(i => Placeholder(field.Name + i, parent)).ToArray());
            }
            else if (field.FieldType == typeof(Font))
            {
                // A Font takes the field's name as its own name.
                field.SetValue(component, new Font { name = field.Name });
            }
        }
    }
}
