/*
 * Builds each level's objects in code when Engine asks for a scene by name, placing them with
 * Place on the ground plane at y 0, relative to any parent. Driving wires the most: the ambulance
 * with its lights and four collider-and-wheel pairs, a following camera, the hospital, eight
 * incident places, three hidden oxygen cylinders, five traffic templates outside the scene, an AI
 * ambulance and then the player scripts. AddComponent runs Awake at once, so a field assigned
 * after an AddComponent call still holds its default during that component's Awake.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code in place of the engine's scene files, with the objects, names, tags,
/// children, components and inspector values that the scripts look up. MiniMap maps a scene of
/// 500 x 500 units; the ambulance, the incident places and the hospital stand over 20 units apart.
/// </summary>
public static class Scenes
{
    /// <summary>By build index.</summary>
    public static readonly string[] Levels = { "MainMenu", "main-sceen", "AmbulanceSelection" };

    public static void Build(string name)
    {
        // Any name other than these two, AmbulanceSelection included, builds the shop.
        if (name == "MainMenu")
            Menu();
        else if (name == "main-sceen")
            Driving();
        else
            Shop();
    }

    static GameObject Place(string name, float x, float z, GameObject parent = null)
    {
        var o = new GameObject(name);
        if (parent != null)
            o.transform.parent = parent.transform;
        // This is set after the parent, so x and z count from the parent's position and turn;
        // without a parent they are world coordinates.
        o.transform.localPosition = new Vector3(x, 0, z);
        return o;
    }

    static void Lights(GameObject ambulance)
    {
        Place("Middle_Light", 0, 0, ambulance).AddComponent<Renderer>();
        Place("Side_Light", 0.8f, 0, ambulance).AddComponent<Renderer>();
    }

    static void Menu()
    {
        var menu = new GameObject("MainMenu");
        menu.AddComponent<AudioSource>();
        menu.AddComponent<MainMenu>();
        var ads = new GameObject("Ads");
        ads.AddComponent<AdmobInterstitial>();
        ads.AddComponent<ChartBoost>();
        ads.AddComponent<HeyZap>();
    }

    static void Shop()
    {
        Place("Main Camera", 0, -10).AddComponent<AmbulanceSelection>();
        var ambulance = Place("Farari", 0, 0);
        ambulance.tag = "Player";
        Lights(ambulance);
        Place("selector", 0, 0);
    }

    static void Driving()
    {
        var car = Place("Ambulance3", 250, 250);
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        Lights(car);
        var wheels = new WheelCollider[4];
        string[] corners = { "FL", "FR", "BL", "BR" };
        for (int i = 0; i < 4; i++)
        {
            // Even i is the left side and i below 2 the front: FL is at (-1, 1.5), FR at (1, 1.5),
            // BL at (-1, -1.5) and BR at (1, -1.5).
            float x = i % 2 == 0 ? -1 : 1, z = i < 2 ? 1.5f : -1.5f;
            wheels[i] = Place(corners[i] + "_WC", x, z, car).AddComponent<WheelCollider>();
            Place(corners[i] + "_Wheel", x, z, car).AddComponent<WheelAlignment_Script>().CorrespondingCollider = wheels[i];
        }

        var camera = Place("Main Camera", 250, 240);
        // Place leaves y at 0, so the camera is lifted to 5 units here, 10 units behind the car's
        // z of 250.
        camera.transform.position = new Vector3(250, 5, 240);
        var lens = camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow>().target = car.transform;
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraSoundScript>().mSiron = new[] { new AudioClip { name = "ambulance_siron_1" }, new AudioClip { name = "ambulance_siron_2" } };

        var hospital = Place("Hospital", 250, 420);
        Place("hospital_selector", 250, 420);
        Place("HOSPITAL_gate", 250, 400);
        var incidents = new Transform[8];
        float[] incidentX = { 60, 250, 440, 440, 440, 60, 60, 150 }, incidentZ = { 60, 60, 60, 250, 440, 440, 250, 340 };
        // Names count from 1 while arrays count from 0, so Incident_n uses entry n - 1: Incident_2
        // stands at (250, 60).
        for (int n = 1; n <= 8; n++)
        {
            var place = Place("Incident_" + n, incidentX[n - 1], incidentZ[n - 1]);
            Place("selector_" + n, 0, 0, place);
            Place("patient", 0, 0, place);
            incidents[n - 1] = place.transform;
        }
        var cylinders = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cylinders[i] = Place("Oxygen_Cylinder_" + (i + 1), 150 + 100 * i, i == 1 ? 150 : 250);
            cylinders[i].tag = "Oxygen_Cylinder";
            cylinders[i].AddComponent<Collider>();
            // Because they are inactive, GameObject.Find and FindGameObjectsWithTag miss them
            // until something calls SetActive(true).
            cylinders[i].SetActive(false);
        }
        // Templates for PlayerCar_Script.AIVehicles, kept out of the scene as prefabs are.
        var traffic = new Transform[5];
        string[] vehicles = { "Bus", "Car", "Taxi", "Truck", "Van" };
        for (int i = 0; i < 5; i++)
        {
            var vehicle = new GameObject(vehicles[i]);
            vehicle.AddComponent<Collider>();
            vehicle.AddComponent<AI_Translation>().mPlayer = car.transform;
            // The constructor put each one in Engine.roots, and it is taken straight out again; it
            // is then reached through AI_Vehicles. AddComponent has already run AI_Translation's
            // Awake.
            Engine.roots.Remove(vehicle);
            traffic[i] = vehicle.transform;
        }
        var ai = Place("AI_Ambulance", 30, 30);
        // C# evaluates the left side first, so AI_Navigation is added and its Awake runs before
        // the NavMeshAgent exists.
        ai.AddComponent<AI_Navigation>().mAgent = ai.AddComponent<NavMeshAgent>();

        var player = car.AddComponent<PlayerCar_Script>();
        player.FrontLeftWheel = wheels[0];
        player.FrontRightWheel = wheels[1];
        player.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
        player.AI_Vehicles = traffic;
        // HealthBar starts before MiniMap, whose Start calls HealthBar.adjustLifeBarTimer.
        car.AddComponent<HealthBar>();
        var map = car.AddComponent<MiniMap>();
        map.Incidents = incidents;
        map.hospital = hospital.transform;
        map.mCamera = lens;
        map.mCylinder = cylinders;
        // Fractions of the screen: Start multiplies them by its size.
        map.mapOffSetX = 0.83f;
        map.mapOffSetY = 0.01f;
        map.mapWidth = map.mapHeight = 0.28f;
        // These writes work because AddComponent filled each null public GUIStyle field with a new
        // GUIStyle.
        map.miniMap.normal.background = new Texture2D { name = "map" };
        map.playerIcon.normal.background = new Texture2D { name = "player_icon" };
        map.patientIconOn.normal.background = new Texture2D { name = "patient_icon" };
        map.hospitalIcon.normal.background = new Texture2D { name = "hospital_icon" };
        map.cylinderIcon.normal.background = new Texture2D { name = "cylinder_icon" };
        // Added last: its Start looks up PlayerCar_Script on this object, which is already there.
        car.AddComponent<tuchsteering>();
    }
}
