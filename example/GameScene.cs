// The game scene (build index 1), built as the start's part of the engine: Unity would load it from the scene
// file and wire GameScript's fields. Every object field of GameScript gets a placeholder named after the field;
// the player, the camera, the music box, the tilemaps and the town's first objects are built as the code needs
// them. The prefab table serves Resources/Object/… and Resources/Indoor/….
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static partial class Scenes
{
    // Runtime state that the game fills itself: no placeholder.
    static readonly HashSet<string> runtimeFields = new HashSet<string>
    {
        "mapDataObj", "indoorMapDataObj", "IndoorParentObj", "townsfolkHouseObj", "spawnedTownsfolkObj",
        "spawnedFishObj", "spawnedBugObj", "generalShopObj", "doorObj", "mailboxObj", "lumberMillIndoorObj",
        "smelterIndoorObj", "hangOutObj", "curChestObj", "potentialCatch", "tempObjectToPlace", "pickedUpObj",
        "objectToDestroy", "lastSelectedGameObject", "lastObjTransform", "partyObj", "inventorySprite", "txtInventoryQ",
    };

    /// <summary>Layers as the code tests them.</summary>
    public const int PlayerLayer = 8, NpcLayer = 9, ObjectLayer = 10, EdgeLayer = 11, PickupLayer = 12, FishLayer = 13, WaterLayer = 14, DoorLayer = 16,
        WallLayer = 17, Height1Layer = 19, Height2Layer = 20, StairsLayer = 21, FenceLayer = 22, FlooringLayer = 23, SoilLayer = 24,
        SharedLayer = 25;

    /// <summary>What fills a tile, for the searches for a free tile next to an object.</summary>
    public const int SpawnMask = (1 << PlayerLayer) | (1 << NpcLayer) | (1 << ObjectLayer) | (1 << PickupLayer) | (1 << FishLayer) |
        (1 << WaterLayer) | (1 << WallLayer);

    /// <summary>A grid point of the town map: x = -2.4 + 0.1 j, y = -2.5 + 0.1 i.</summary>
    public static Vector3 Cell(int j, int i) => new Vector3(-2.4f + 0.1f * j, -2.5f + 0.1f * i, (-2.5f + 0.1f * i) * 0.001f);

    static void BuildGame()
    {
        MenuScript.LoadGame(Slot);
        Resources.prefabs = Prefab;

        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        var follow = cam.AddComponent<CameraScript>();
        var events = new GameObject("EventSystem").AddComponent<EventSystem>();
        var music = new GameObject("musicBox");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicBox>();

        var player = Solid(new GameObject("Player"), PlayerLayer);
        player.AddComponent<Rigidbody2D>();
        follow.Target = player.transform;
        var game = cam.AddComponent<GameScript>();
        game.spawnMask = SpawnMask;
        game.playerTransform = player.transform;
        game.eventSystem = events;
        game.musicBox = music;
        foreach (string part in new[] { "skinSpriteObj", "hairSpriteObj", "outfitSpriteObj" })
        {
            var g = Child(player, part);
            g.AddComponent<SpriteRenderer>();
            g.AddComponent<Animator>();
            g.AddComponent<ReSkinAnimation>();
            typeof(GameScript).GetField(part).SetValue(game, g.GetComponent<SpriteRenderer>());
        }
        foreach (string tool in new[] { "axeObj", "pickaxeObj", "bugNetObj", "fishingRodObj" })
        {
            var g = Child(player, tool);
            g.AddComponent<SpriteRenderer>();
            g.SetActive(false);
            typeof(GameScript).GetField(tool).SetValue(game, g);
        }
        player.AddComponent<PlayerController>();

        BuildTilemaps(game);
        Wire(null, game);
        BuildUI(game);
        BuildTown();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    /// <summary>A one-cell box collider: the cell of a grid point (x, y) is the square below it, where the code's
    /// probes fall at (x, y - 0.05).</summary>
    static GameObject Solid(GameObject g, int layer, string tag = "Untagged")
    {
        g.layer = layer;
        g.tag = tag;
        var box = g.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, -0.05f);
        box.size = new Vector2(0.09f, 0.09f);
        return g;
    }

    /// <summary>A door, which GameScript opens as the player goes through and closes behind him.</summary>
    static GameObject Door(GameObject g)
    {
        Wire(g, Solid(g, DoorLayer).AddComponent<DoorScript>());
        return g;
    }

    static void BuildTilemaps(GameScript game)
    {
        var grid = new GameObject("Grid");
        Tilemap Map(string field, string name, int layer, string colliderField)
        {
            var g = Child(grid, name);
            g.layer = layer;
            var map = g.AddComponent<Tilemap>();
            if (colliderField != null)
            {
                var collider = g.AddComponent<TilemapCollider2D>();
                if (colliderField != "") typeof(GameScript).GetField(colliderField).SetValue(game, collider);
            }
            typeof(GameScript).GetField(field).SetValue(game, map);
            return map;
        }
        // A level-2 cell has edges on both maps; GetElevationAtPos reads the first edge hit, which must be level 2's.
        Map("tilemapElevationEdges2", "ElevationEdges2", EdgeLayer, "");
        Map("tilemapElevationEdges1", "ElevationEdges1", EdgeLayer, "");
        Map("tilemapElevationHeight1", "ElevationHeight1", Height1Layer, "");
        Map("tilemapElevationHeight2", "ElevationHeight2", Height2Layer, "");
        Map("tilemapFlooring", "Flooring", FlooringLayer, "");
        Map("tilemapFence", "Fence", FenceLayer, "");
        Map("tilemapTilledSoil", "TilledSoil", SoilLayer, "tilledSoilCollider");
        Map("tilemapStairs", "Stairs", StairsLayer, "stairsCollider");
        var water = Map("tilemapWater", "Water", WaterLayer, "waterCollider");
        foreach (var f in typeof(GameScript).GetFields())
            if (f.FieldType == typeof(Tile)) f.SetValue(game, new Tile { name = f.Name, sprite = new Sprite(f.Name) });
        for (int k = 0; k < game.flooringTile.Length; k++) game.flooringTile[k] = new Tile { name = "flooringTile" + k, sprite = new Sprite("flooringTile" + k) };
        // The pond in the south-east corner of the town.
        for (int j = 38; j < 45; j++)
            for (int i = 5; i < 10; i++)
                water.SetTile(water.WorldToCell(Cell(j, i) - new Vector3(0, 0.05f, 0)), game.waterTile);
    }

    static void BuildUI(GameScript game)
    {
        // BeginGame takes each inventory slot's icon from its first child and its count from its second.
        foreach (var slot in game.inventorySlotObj)
        {
            slot.transform.SetParent(game.inventoryParent.transform);
            Child(slot, "icon").AddComponent<Image>();
            Child(slot, "count").AddComponent<TextMeshProUGUI>();
        }
        // The build options are the buttons in the build panel that focus moves into.
        foreach (var option in game.bBuildOption) option.transform.SetParent(game.buildIconParent.transform);
        game.fadeObj.AddComponent<Animation>();
        // The shared objects, named as LoadMap brings them back. The scan of the map saves each one and hides it with its
        // children, row by row from the bottom and left to right, so the stands and the balloon table stand to the
        // right, in the same row, and are never saved as objects of their own.
        string[] sharedNames = { "Marketplace", "Town Square", "Air Balloon Platform" };
        var shared = new[] { game.MarketplaceObj, game.townSquareObj, game.airBalloonPlatformObj };
        for (int k = 0; k < shared.Length; k++)
        {
            Solid(shared[k], SharedLayer).name = sharedNames[k];
            shared[k].SetActive(false);
        }
        for (int k = 0; k < game.itemStandObj.Length; k++)
        {
            var stand = Solid(game.itemStandObj[k], ObjectLayer, "stand");
            stand.name = k.ToString();
            stand.transform.SetParent(game.MarketplaceObj.transform);
            stand.transform.localPosition = new Vector3(0.1f * (k + 1), 0, 0);
        }
        Solid(Child(game.airBalloonPlatformObj, "balloonTable"), ObjectLayer).transform.localPosition = new Vector3(0.1f, 0, 0);
        // The exhibit room: the stands of the room's ten items, named by offset, in the row above the player's way in
        // at (115, 6.1).
        game.museumRoomObj.transform.position = new Vector3(115f, 6f, 0);
        for (int k = 0; k < 10; k++)
            Solid(Child(game.museumRoomObj, k.ToString()), ObjectLayer, "museumStand").transform.localPosition = new Vector3(0.1f * (k - 4), 0.3f, 0);
        Trigger(game.museumRoomObj, "LeaveMuseumRoom", 0, Vector3.zero);
        // The museum's upper floor, one wing shown at a time (1 left, 2 right): the doors of its exhibit rooms (wing 1
        // rooms 0-3, wing 2 rooms 4-7), named by room, above the spots GetMuseumMidRoomPos gives, a wall behind them,
        // and the stairs down where GoUpStairsMuseum puts the player.
        float[] roomX = { -0.5f, -0.2f, 0.2f, 0.5f };
        for (int w = 1; w <= 2; w++)
        {
            var wing = w == 1 ? game.museumMidLeftObj : game.museumMidRightObj;
            wing.transform.position = new Vector3(115f, 3f, 0);
            for (int k = 0; k < 4; k++)
                Door(Child(wing, (k + 4 * (w - 1)).ToString())).transform.localPosition = new Vector3(roomX[k], 0.7f, 0);
            var back = Child(wing, "wall");
            back.layer = WallLayer;
            var box = back.AddComponent<BoxCollider2D>();
            box.offset = new Vector2(0, 0.65f);
            box.size = new Vector2(1.28f, 0.09f);
            Trigger(wing, "GoDownStairsMuseum", w, new Vector3(w == 1 ? 0.4f : -0.4f, 0, 0));
        }
        foreach (var g in new[] { game.bobber, game.buttonYes, game.buttonNo, game.Dialogue_Arrow, game.exclamationBox, game.heartParticleObj,
            game.errorMessageObj, game.curActionObj, game.museumRoomObj, game.museumMidLeftObj, game.museumMidRightObj, game.nightLightObj })
            g.SetActive(false);
        foreach (var g in game.spawnItem) g.SetActive(false);
        // An EXP gain clones addEXPObj, whose script shows the text.
        Wire(game.addEXPObj, game.addEXPObj.AddComponent<AddEXP>());
        foreach (var g in game.expCard) g.SetActive(false);
    }

    /// <summary>The town's first objects: the scan of a new game lists them and LoadMap makes them again from the
    /// prefab table.</summary>
    static void BuildTown()
    {
        void Place(string name, int j, int i)
        {
            var g = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Object/" + name), Cell(j, i), Quaternion.identity);
            g.name = name;
        }
        Place("Willow's House", 20, 27);
        Place("Willow", 25, 24);
        Place("Dalton", 31, 20);
        Place("Chest", 34, 35);
        Place("Chest", 36, 35);
        Place("Bug", 39, 15);
        Place("Ore", 9, 40);
        Place("Slimeapple Tree", 9, 15);
        Place("Log", 14, 10);
        Place("Fish", 41, 7);
    }

    /// <summary>The prefab table, for the objects the jobs touch; any other path under Object/ is a plain object on
    /// the object layer, named after the path.</summary>
    static GameObject Prefab(string path)
    {
        int slash = path.IndexOf('/');
        string folder = path.Substring(0, slash), name = path.Substring(slash + 1);
        if (folder == "Indoor") return Indoor(name);
        if (folder != "Object") return null;
        var g = Engine.Prefab(name);
        // Build mode plays a placed object's animation.
        g.AddComponent<Animation>();
        if (Enum.IsDefined(typeof(Townsfolk), name))
        {
            Solid(g, NpcLayer);
            g.AddComponent<Animator>();
            Wire(g, g.AddComponent<NPCScript>());
        }
        else if (name.EndsWith("House") || name.EndsWith("Office") || Array.IndexOf(structures, name) >= 0)
        {
            Solid(g, ObjectLayer, name.EndsWith("House") ? "house" : "structure");
            var house = g.AddComponent<HouseScript>();
            // The body blocks the three cells of its front row and the row behind; the door is the front-right cell.
            var wall = Child(g, "wall");
            wall.layer = WallLayer;
            var body = wall.AddComponent<BoxCollider2D>();
            body.size = new Vector2(0.28f, 0.18f);
            house.door = Door(Child(g, "door"));
            house.door.transform.localPosition = new Vector3(0.1f, 0, 0);
            Wire(g, house);
            foreach (var light in house.light) light.AddComponent<Light>();
        }
        else if (name == "Fish") Wire(Solid(g, FishLayer), g.AddComponent<FishScript>());
        else if (name == "Ore" || name.EndsWith("Tree"))
        {
            var node = g.AddComponent<NodeScript>();
            Solid(g, ObjectLayer, name == "Ore" ? "ore" : "tree");
            node.mask = SpawnMask;
            node.itemDrop = name == "Ore" ? 41 : 60 + Array.IndexOf(trees, name);
            node.pickupObj = Resources.Load<GameObject>("Object/Pickup");
            Wire(g, node);
        }
        else if (name == "Pickup")
        {
            var pickup = g.AddComponent<PickupScript>();
            // A trigger off the blocking layers: the player steps onto a landed pickup to take it.
            pickup.collider = Solid(g, PickupLayer, "pickup").GetComponent<BoxCollider2D>();
            pickup.collider.isTrigger = true;
            pickup.r = g.AddComponent<Rigidbody2D>();
            pickup.r.simulated = false;
            Wire(g, pickup);
        }
        else
        {
            Solid(g, ObjectLayer, tags.TryGetValue(name, out string tag) ? tag : name.StartsWith("Weeds") ? "weed" : "Untagged");
            if (name == "Log" || name == "Web") Wire(g, g.AddComponent<WebScript>());
            else if (name == "Bug") Wire(g, g.AddComponent<BugScript>()).spawnMask = SpawnMask;
            else if (name == "Chest") Wire(g, g.AddComponent<ChestScript>());
            else if (name == "Mailbox") Wire(g, g.AddComponent<MailboxScript>());
            else if (tag == "chair") Wire(g, g.AddComponent<ChairScript>());
            else if (tag == "crop")
            {
                var crop = Wire(g, g.AddComponent<CropScript>());
                crop.maxHP = 2;
                crop.itemDrop = 70 + Array.IndexOf(crops, name);
            }
        }
        return g;
    }

    static readonly string[] structures = { "Tavern", "Museum", "Lumber Mill", "General Shop", "Furniture Store", "Smelter" };
    static readonly string[] trees = { "Slimeapple Tree", "Plumberry Tree", "Melon Tree" };
    static readonly string[] crops = { "Carrot", "Cabbage", "Potato", "Corn" };
    static readonly Dictionary<string, string> tags = new Dictionary<string, string>
    {
        { "Log", "wood" }, { "Web", "web" }, { "Bug", "bug" }, { "Carrot", "crop" }, { "Cabbage", "crop" }, { "Potato", "crop" },
        { "Corn", "crop" }, { "Glove 1", "tool" }, { "Pickaxe 1", "tool" }, { "Axe 1", "tool" }, { "Fishing Rod 1", "tool" },
        { "Wooden Chair", "chair" }, { "Blue Chair", "chair" }, { "Green Chair", "chair" }, { "Plain Bed", "bed" },
    };

    /// <summary>A room, 9 by 6 cells above its door: walls on the other sides, and the door's trigger, which the
    /// player's collider sets off to leave.</summary>
    static GameObject Indoor(string name)
    {
        if (name.StartsWith("Wallpaper/") || name.StartsWith("Flooring/")) return null;
        var room = Engine.Prefab(name);
        Wire(room, room.AddComponent<IndoorScript>());
        void Wall(float x, float y, float w, float h)
        {
            var wall = Child(room, "wall");
            wall.layer = WallLayer;
            var box = wall.AddComponent<BoxCollider2D>();
            box.offset = new Vector2(x, y);
            box.size = new Vector2(w, h);
        }
        // The museum's back wall stands three rows further back: its stairs go up from the row at y 0.8, at x 0.4
        // (wing 1) and -0.4 (wing 2), where GoDownStairsMuseum brings the player back.
        float top = name == "Museum Indoor" ? 0.95f : 0.65f;
        Wall(-0.5f, (top - 0.05f) / 2, 0.09f, top + 0.15f);
        Wall(0.5f, (top - 0.05f) / 2, 0.09f, top + 0.15f);
        Wall(0f, top, 1f, 0.09f);
        Wall(-0.25f, -0.05f, 0.38f, 0.09f);
        Wall(0.25f, -0.05f, 0.38f, 0.09f);
        Trigger(room, "GoOutside", 0, Vector3.zero);
        if (name == "Museum Indoor")
        {
            Trigger(room, "GoUpStairsMuseum", 1, new Vector3(0.4f, 0.8f, 0));
            Trigger(room, "GoUpStairsMuseum", 2, new Vector3(-0.4f, 0.8f, 0));
        }
        if (name == "Lumber Mill Indoor" || name == "Smelter Indoor")
        {
            Wire(room, room.AddComponent<Lumbermill>());
            // The three saws (or furnaces), the first right ahead of the player coming in.
            for (int k = 0; k < 3; k++)
                Solid(Child(room, (name == "Smelter Indoor" ? "Smelter" : "Saw") + k), ObjectLayer).transform.localPosition = new Vector3(0.2f * k, 0.2f, 0);
        }
        return room;
    }

    /// <summary>A door's or stairs' trigger at the grid point at: the lower half of its cell, so that the player,
    /// put there by a door or the stairs and stepping 0.1 up, is out of it when his collider comes back on.</summary>
    static GameObject Trigger(GameObject parent, string message, int wing, Vector3 at)
    {
        var g = Child(parent, message == "GoOutside" ? "exit" : message);
        g.layer = 2;
        g.transform.localPosition = at;
        var box = g.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.offset = new Vector2(0, -0.075f);
        box.size = new Vector2(0.09f, 0.04f);
        var door = g.AddComponent<DoorTrigger>();
        door.message = message;
        door.wing = wing;
        return g;
    }

    /// <summary>Fills a script's empty object fields with objects named after them (arrays: name and index), as the
    /// scene or the prefab would hold them: children of owner, or scene objects where there is no owner.</summary>
    static T Wire<T>(GameObject owner, T script) where T : MonoBehaviour
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (runtimeFields.Contains(f.Name) || !typeof(UnityEngine.Object).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type)) continue;
            if (!f.FieldType.IsArray)
            {
                if (!(UnityEngine.Object)f.GetValue(script)) f.SetValue(script, Part(owner, type, f.Name));
                continue;
            }
            var array = (Array)f.GetValue(script);
            for (int k = 0; array != null && k < array.Length; k++)
                if (array.GetValue(k) == null) array.SetValue(Part(owner, type, f.Name + k), k);
        }
        return script;
    }

    /// <summary>An object with the components the code asks of such objects; menus and panels start hidden.</summary>
    static object Part(GameObject owner, Type type, string name)
    {
        if (type == typeof(Sprite)) return new Sprite(name);
        if (type == typeof(AudioClip)) return new AudioClip(name);
        var g = owner == null ? new GameObject(name) : Child(owner, name);
        if (name.StartsWith("menu") && name != "menuTop" || name.StartsWith("panel") && name != "panelTalkAnimator") g.SetActive(false);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animation>();
        if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
        {
            g.AddComponent<Image>();
            g.AddComponent<Animator>();
            g.AddComponent<Button>();
            g.AddComponent<ParticleSystem>();
            if (type == typeof(RectTransform)) return g.AddComponent<RectTransform>();
            return type == typeof(GameObject) ? g : (object)g.transform;
        }
        return g.GetComponent(type) ?? g.AddComponent(type == typeof(TMP_Text) ? typeof(TextMeshProUGUI) : type);
    }
}
