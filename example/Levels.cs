/*
 * Builds each level in code when the engine loads it. Register makes a placeholder sprite named
 * after each of the sixteen nations and ties each level name to its builder. The builders create
 * GameObjects under the names, tags and parent links that the game scripts look up. They put
 * components that reach each other through GetComponent on the same object, and they wire fields
 * between objects. Pieces that are instantiated while the game runs (puck, winner slot, particles,
 * sounds) are turned into prefabs with Engine.Prefab.
 */
using UnityEngine;

/// <summary>
/// The game's levels, built in code the way the scripts look their objects up, in place of the
/// engine's scenes; blank placeholder art. No game rule lives here.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Sixteen nations, one first-round slot each in Tournament. Their names are also the sprite
    /// names that flags are loaded by.
    /// </summary>
    public static readonly string[] nations =
    {
        "Argentina", "Australia", "Brazil", "Canada", "China", "Denmark", "Estonia", "Finland",
        "France", "Germany", "Iceland", "Japan", "Norway", "Poland", "Spain", "Sweden"
    };

    public static void Register()
    {
        foreach (string nation in nations)
        {
            // One blank sprite per nation, named as Resources.Load<Sprite> is asked for in
            // Tournament.
            Engine.RegisterAsset(new Sprite { name = nation });
        }
        Engine.RegisterLevel("MainMenu", MainMenu);
        Engine.RegisterLevel("Tournament", Tournament);
        // The two lane levels differ only in the pucks' linear drag: 1.2 on Instant_Tournament and
        // 1.0 on Swept_Tournament. Their names are the lane types that the menu's lane buttons
        // carry.
        Engine.RegisterLevel("Instant_Tournament", () => Lane(1.2f));
        Engine.RegisterLevel("Swept_Tournament", () => Lane(1.0f));
        Engine.RegisterLevel("MatchResult", MatchResult);
    }

    private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        // Every object gets a tag, Untagged unless one is given, and a position with z 0.
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    private static void Back(string scene)
    {
        // Each level gets a GenerelBehaviour that holds its scene for going back.
        Make("GenerelBehaviour").AddComponent<GenerelBehaviour>().sceneOnBack = scene;
    }

    private static void MainMenu()
    {
        GameObject handler = Make("TournamentHandler");
        handler.AddComponent<TurnamentHandler>();
        var lanes = new GameObject[2];
        string[] laneTypes = { "Instant_Tournament", "Swept_Tournament" };
        for (int i = 0; i < lanes.Length; i++)
        {
            // The two lane buttons sit 2 apart, at y 0 and 2. Each carries its lane type and a
            // link to the menu's TournamentHandler, and pressing it opens Tournament.
            lanes[i] = Make(laneTypes[i], 0, i * 2);
            ButtonLaneType laneType = lanes[i].AddComponent<ButtonLaneType>();
            laneType.laneType = laneTypes[i];
            laneType.tournamentHandler = handler;
            lanes[i].AddComponent<LoadLevelOnPress>().level = "Tournament";
            lanes[i].AddComponent<ShowHide>();
        }
        GameObject tournament = Make("Tournament", 0, -2);
        tournament.AddComponent<Button>().levelToLoad = "Tournament";
        tournament.AddComponent<ButtonContinue>();
        tournament.AddComponent<ShowHide>();
        MainMenuHud hud = Make("MainMenuHud").AddComponent<MainMenuHud>();
        hud.laneButtons = lanes;
        hud.tournamentButtons = new[] { tournament };
        Back("");
        GameObject face = Make("Blink", 6, 4);
        Blink blink = face.AddComponent<Blink>();
        // Eyes, closed eyes and pupils are each one sprite part of the face.
        blink.eyes = new[] { Part("Eye", face) };
        blink.eyesClosed = new[] { Part("EyeClosed", face) };
        blink.pupils = new[] { Part("Pupil", face) };
    }

    /// <summary>A child with a SpriteRenderer and a blank sprite of its name.</summary>
    private static GameObject Part(string name, GameObject parent)
    {
        // The part is placed at its parent's position and parented to it.
        GameObject part = Make(name, parent.transform.position.x, parent.transform.position.y, "Untagged", parent);
        part.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return part;
    }

    private static GameObject FlagSlot(string name, float y, string tag)
    {
        GameObject slot = Make(name, 0, y, tag);
        // Each slot has a 2 by 1 sprite, a TournamentFlag with no nationality yet, and a Score
        // text child one unit to the right.
        slot.AddComponent<SpriteRenderer>().size = new Vector3(2, 1, 0);
        slot.AddComponent<TournamentFlag>().nationality = "";
        Make("Score", 1, y, "Untagged", slot).AddComponent<TextMesh>().text = "";
        return slot;
    }

    private static void Tournament()
    {
        GameObject handler = Make("TournamentHandler");
        handler.AddComponent<TurnamentHandler>();
        // The winner slot is built once, kept as a prefab and given to FlagSlotCreator as
        // prefabSlot.
        GameObject winnerSlot = Engine.Prefab(FlagSlot("WinnerSlot", 0, "TournamentFlag"));
        for (int i = 0; i < nations.Length; i++)
        {
            // Slot1 to Slot16 fill match 1 in the order of the nations, 1.5 apart from y 0 to
            // 22.5.
            TournamentFlag flag = FlagSlot("Slot" + (i + 1), i * 1.5f, "TournamentFlag").GetComponent<TournamentFlag>();
            flag.tournamentMatch = 1;
            flag.tournamentSlot = i + 1;
        }
        // Tagged Untagged, so unlike the slots it does not carry the TournamentFlag tag.
        GameObject playerFlag = FlagSlot("TournamentFlagPlayer", -3, "Untagged");
        GameObject particles = Make("Particles");
        particles.AddComponent<ParticleSystem>();

        GameObject creatorObject = Make("FlagSlotCreator");
        FlagSlotCreator creator = creatorObject.AddComponent<FlagSlotCreator>();
        creator.flagSprites = System.Array.ConvertAll(nations, n => Resources.Load<Sprite>(n));
        creator.prefabSlot = winnerSlot;
        creator.playerFlag = playerFlag;
        creator.tournamentHandler = handler;
        // MatchResultGenerator reaches FlagSlotCreator through GetComponent, so both must be on
        // this object. TournamentOverview's resultGenerator points to this same object.
        creatorObject.AddComponent<MatchResultGenerator>();
        creatorObject.AddComponent<TournamentParticleHandler>().ps = Engine.Prefab(particles);

        GameObject play = Make("Play", 8, -3);
        play.AddComponent<ShowHide>();
        play.AddComponent<ButtonPlay>();
        play.AddComponent<LoadLevelOnPress>().level = "";
        GameObject hudObject = Make("HUD");
        HUDTournament hud = hudObject.AddComponent<HUDTournament>();
        hud.tournamentHandler = handler;
        hud.slotCreator = creatorObject;
        hud.buttonPlay = play;
        TournamentOverview overview = Make("TournamentOverview").AddComponent<TournamentOverview>();
        overview.flagSlotCreator = creatorObject;
        overview.tournamentHandler = handler;
        overview.resultGenerator = creatorObject;
        overview.hudTournament = hudObject;
        Make("AchievementHandler").AddComponent<AchievementHandler>();
        Back("MainMenu");
    }

    private static GameObject Sound(string name)
    {
        GameObject sound = Make(name);
        sound.AddComponent<AudioSource>();
        // Each sound is a prefab whose single clip lasts 1 second. Crowd instantiates it and calls
        // PlaySound on its PlaySoundAndTerminate.
        sound.AddComponent<PlaySoundAndTerminate>().audios = new[] { new AudioClip { name = name, length = 1 } };
        return Engine.Prefab(sound);
    }

    private static GameObject Player(string name, int number)
    {
        // Tagged Player. The playerNumber, 1 or 2, is what Puck.GetPlayerNo returns and what
        // MPManager turns into a DataPlayer index.
        GameObject player = Make(name, 0, 0, "Player");
        player.AddComponent<PlayerCustom>().playerNumber = number;
        return player;
    }

    /// <summary>
    /// The lane runs up from the start area at y 0 to 60; its lines lie at 40, 48 and 55, and the
    /// danger zone begins past its end.
    /// </summary>
    private static void Lane(float linDrag)
    {
        GameObject puck = Make("Puck", 0, 0, "Puck");
        puck.AddComponent<Puck>();
        puck.AddComponent<Rigidbody2D>();
        puck.AddComponent<Collider2D>();
        puck.AddComponent<SpriteRenderer>();
        puck.AddComponent<ExplodePuck>();
        puck.AddComponent<ParticleSystem>();
        puck.AddComponent<AudioSource>();
        // PuckPoints looks up the Puck on its parent, so the points object must be a child of the
        // puck.
        Make("Points", 0, 0, "Untagged", puck).AddComponent<PuckPoints>();

        GameObject player1 = Player("Player1", 1);
        GameObject player2 = Player("Player2", 2);
        GameObject manager = Make("Manager");
        // MPManager comes first so that a multiplayer match's pucks are on the lane when Manager starts.
        manager.AddComponent<MPManager>();
        Manager game = manager.AddComponent<Manager>();
        game.puckPrefab = Engine.Prefab(puck);
        game.linDrag = linDrag;
        manager.AddComponent<TurnamentHandler>();
        // MPPlayback calls GetComponent<MPManager>, so it must share the Manager object with it,
        // as MPManager does with Manager.
        manager.AddComponent<MPPlayback>();
        manager.AddComponent<AudioSource>();

        Make("StartArea", 0, 1).AddComponent<StartArea>();
        Make("AIShooterPositionMin", -1, 0);
        Make("AIShooterPositionMax", 1, 2);
        Make("AIShooter").AddComponent<AIShooter>();
        Make("AchievementHandler").AddComponent<AchievementHandler>();
        GameObject[] players = { player1, player2 };
        for (int i = 0; i < players.Length; i++)
        {
            // Each player's HUD pieces sit at x -8 for Player1 and 8 for Player2, with info at y
            // -2, score at -3 and flag at -4.
            GameObject info = Make("InfoPlayer" + (i + 1) + "Container", -8 + 16 * i, -2);
            info.AddComponent<Animator>();
            InfoPlayerContainer container = info.AddComponent<InfoPlayerContainer>();
            container.player = players[i];
            container.manager = manager;

            GameObject score = Make("ScorePlayer" + (i + 1), -8 + 16 * i, -3, "ScoreInPlay");
            score.AddComponent<TextMesh>();
            score.AddComponent<Renderer>();
            score.AddComponent<ScorePucksInPlay>().player = players[i];

            GameObject flag = Make("FlagPlayer" + (i + 1), -8 + 16 * i, -4);
            flag.AddComponent<SpriteRenderer>();
            flag.AddComponent<FlagInGame>().flagNo = i + 1;
            // MPButtonActivate hides the flag during a multiplayer match or its replay whenever
            // Check is called.
            flag.AddComponent<MPButtonActivate>();
        }
        Crowd crowd = Make("Crowd", 12, 30).AddComponent<Crowd>();
        crowd.cheer = Sound("Cheer");
        crowd.groan = Sound("Groan");
        // PuckPoints counts the lines below a puck: at y 50 it scores 2, past 55 it scores 3, and
        // below 40 it scores 0.
        float[] lines = { 40, 48, 55 };
        for (int i = 0; i < lines.Length; i++)
        {
            Make("LaneLine" + (i + 1), 0, lines[i]).AddComponent<LaneLine>();
        }
        GameObject danger = Make("DangerZoneLine", 0, 110);
        Collider2D zone = danger.AddComponent<Collider2D>();
        zone.isTrigger = true;
        // A 100 by 100 trigger centred at y 110 reaches down to y 60, the lane's far end.
        zone.size = new Vector3(100, 100, 0);
        danger.AddComponent<DangerZoneLine>();
        Make("CameraFOV1", 0, -5);
        Make("CameraFOV2", 0, 65);
        GameObject camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraZoomDefault>();
        Back("Tournament");
    }

    private static void MatchResult()
    {
        for (int i = 0; i < 2; i++)
        {
            GameObject particles = Make("WinLooseParticles" + (i + 1), -6 + 12 * i, 0);
            // playerIndex 0 and 1 give one particle group per side, at x -6 and 6, each with three
            // particle children.
            particles.AddComponent<WinLooseParticles>().playerIndex = i;
            foreach (string child in new[] { "Brocolli", "Confetti1", "Confetti2" })
            {
                Make(child, -6 + 12 * i, 0, "Untagged", particles).AddComponent<ParticleSystem>();
            }
        }
        Make("Continue", 0, -4).AddComponent<Button>().levelToLoad = "MainMenu";
        Back("MainMenu");
    }
}
