/*
 * Drives the game through the Play harness with scripted commands such as clicks, touches, waits,
 * tilts, spins and moves. Each test then asserts on the scene, the wheel colliders, the GUI
 * drawings, the printed log lines and PlayerPrefs. Most tests start from new Play().Drive(), and
 * some chain PickUp or goto steps to reach a later stage; the using block disposes each Play.
 * Static fields on MiniMap, HealthBar and PlayerCar_Script are read between steps, so each
 * assertion depends on the Do calls made before it in the same test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 30: the driving scene and the ads.</summary>
public class DrivingTests
{
    /// <summary>
    /// Looked up by name on every read, so it always returns whatever object is called Main Camera
    /// in the current scene, including after a scene reload.
    /// </summary>
    static Transform Camera { get { return GameObject.Find("Main Camera").transform; } }

    [Fact]
    public void IntroCirclesARandomPatientWithTheCarBrakedThenFollowsTheAmbulance()
    {
        using (var play = new Play().Do("click 1000 170", "wait 1"))
        {
            // Single throws unless exactly one of Incident_1 to Incident_8 exists, so this line
            // also checks that only one patient place is active.
            GameObject place = Enumerable.Range(1, 8).Select(n => GameObject.Find("Incident_" + n)).Single(o => o != null);
            Transform patient = place.transform.FindChild("patient");
            Assert.True(patient.gameObject.active);
            Assert.Null(Camera.parent);
            Assert.False(Camera.GetComponent<SmoothFollow>().enabled);
            // The brake reads 100 while the camera circles and 0 once it follows the car, so the
            // car is held only during the intro.
            Assert.Equal(100, Play.FrontLeft.brakeTorque);
            Vector3 before = Camera.position;
            play.Do("wait 5");
            Assert.NotEqual(before, Camera.position);
            // The camera's forward vector must lie within 0.05 of the unit vector toward the
            // patient, so the moving camera keeps facing the patient.
            Assert.True(Vector3.Distance(Camera.forward, (patient.position - Camera.position).normalized) < 0.05f);
            play.Do("wait 4");
            Assert.Equal("Ambulance3", Camera.parent.name);
            Assert.True(Camera.GetComponent<SmoothFollow>().enabled);
            Assert.Equal(0, Play.FrontLeft.brakeTorque);
            // With precision 0 both values are rounded to whole numbers, so x must round to 250,
            // while z may fall anywhere in a 10 unit window.
            Assert.Equal(250, Camera.position.x, 0);
            Assert.InRange(Camera.position.z, 235, 245);
        }
    }

    [Fact]
    public void ForwardReverseAndBrakeButtonsDriveWhileHeld()
    {
        using (var play = new Play().Drive())
        {
            play.Do("touch 1 1190 600", "wait 0.02");
            // The expected torque is 200 / 4.31, about 46.40, compared to two decimals; releasing
            // must bring it back to 0 within 0.04 seconds.
            Assert.Equal(200 / 4.31f, Play.FrontLeft.motorTorque, 2);
            play.Do("release 1", "wait 0.04");
            Assert.Equal(0, Play.FrontLeft.motorTorque);
            // Touching at y 400 and releasing switches to reverse, so the same touch at y 600 then
            // gives about -46.40.
            play.Do("touch 1 1190 400", "release 1", "wait 0.02", "touch 1 1190 600", "wait 0.02");
            Assert.True(Play.Shows("reverse"));
            Assert.Equal(-200 / 4.31f, Play.FrontLeft.motorTorque, 2);
            // A second touch at (950, 600) sets brake torque 40 and shows brakes-on, and releasing
            // it returns the brake to 0.
            play.Do("release 1", "touch 2 950 600", "wait 0.02");
            Assert.Equal(40, Play.FrontLeft.brakeTorque);
            Assert.True(Play.Shows("brakes-on"));
            play.Do("release 2", "wait 0.04");
            Assert.Equal(0, Play.FrontLeft.brakeTorque);
        }
    }

    [Fact]
    public void DraggingTheWheelSteersAndLettingGoTurnsItBack()
    {
        using (var play = new Play().Drive())
        {
            // Dragging from (250, 540) to (169.6, 620) turns the drawn wheel 90 degrees, and both
            // front colliders steer 20 * 90 / 500 = 3.6 degrees.
            play.Do("touch 1 250 540", "touch 1 169.6 620", "wait 0.02");
            Assert.Equal(90, Play.Drawn("Steering").angle, 1);
            Assert.Equal(20 * 90 / 500f, Play.FrontLeft.steerAngle, 2);
            Assert.Equal(20 * 90 / 500f, Play.Get<WheelCollider>("FR_WC").steerAngle, 2);
            play.Do("release 1", "wait 0.5");
            Assert.Equal(0, Play.FrontLeft.steerAngle);
            // The click at (100, 40) pauses the game, which disables tuchsteering on Ambulance3
            // and stops drawing the wheel.
            play.Do("click 100 40");
            Assert.False(Play.Get<tuchsteering>("Ambulance3").enabled);
            Assert.False(Play.Shows("Steering"));
        }
    }

    [Fact]
    public void TiltSteersDrivesForwardTapBrakesAndHoldReverses()
    {
        using (var play = new Play().Drive("Tilt"))
        {
            Assert.True(Play.Shows("tap_to_play"));
            // Tilt mode drives forward from the start at 0.6 of the base torque, about 46.40 * 0.6
            // = 27.84.
            Assert.Equal(200 / 4.31f * 0.6f, Play.FrontLeft.motorTorque, 2);
            play.Do("tilt 0.5 0 0", "wait 2");
            Assert.InRange(Play.FrontLeft.steerAngle, 20, 24);
            // A tap holds brake torque 40 for at least 2 seconds, and by 3 seconds the brake is
            // off and the torque is about -27.84, which is reverse.
            play.Do("touch 1 640 300");
            Assert.Equal(40, Play.FrontLeft.brakeTorque);
            Assert.False(Play.Shows("tap_to_play"));
            play.Do("wait 2");
            Assert.Equal(40, Play.FrontLeft.brakeTorque);
            play.Do("wait 1");
            Assert.Equal(0, Play.FrontLeft.brakeTorque);
            Assert.Equal(-200 / 4.31f * 0.6f, Play.FrontLeft.motorTorque, 2);
        }
    }

    /// <summary>
    /// Presses forward and brake together for one step, then reads the car's mass, motor torque and
    /// brake torque. It then releases both touches, presses escape and clicks (640, 560), which
    /// leaves to the main menu, so the next Car call starts from there.
    /// </summary>
    static float[] Car(Play play)
    {
        play.Drive().Do("touch 1 1190 600", "touch 2 950 600", "wait 0.02");
        var car = new[] { Play.Get<Rigidbody>("Ambulance3").mass, Play.FrontLeft.motorTorque, Play.FrontLeft.brakeTorque };
        play.Do("release 1", "release 2", "key escape", "click 640 560");
        return car;
    }

    [Fact]
    public void EachUpgradeBoughtInTheShopReachesTheCar()
    {
        using (var play = new Play("EarnedMoney=5000"))
        {
            // Base car: mass 100, torque about 46.40, brake 40. The starting EarnedMoney of 5000
            // pays for all four upgrades.
            Assert.Equal(new[] { 100, 200 / 4.31f, 40 }, Car(play));
            play.Do("click 1000 250");
            // Each of the four rows at x 360 is clicked once, followed by the clicks at (760, 460)
            // and (640, 460).
            foreach (string plus in new[] { "click 360 130", "click 360 218", "click 360 305", "click 360 390" })
                play.Do(plus, "click 760 460", "click 640 460");
            play.Do("click 1100 480");
            // After the upgrades: mass 350, torque 230 / 4.31 * 1.2, about 64.04, and brake 50.
            Assert.Equal(new[] { 350, 230 / 4.31f * 1.2f, 50 }, Car(play));
        }
    }

    [Fact]
    public void EnginePitchFollowsTheRpm()
    {
        using (var play = new Play().Drive())
        {
            // Pitch reads 2 right after the spin; after one step the car is in gear 1 and the
            // pitch is 1000 * 2.71 / 3000 + 1, about 1.903.
            play.Do("spin 1000");
            Assert.Equal(2, Play.Get<AudioSource>("Ambulance3").pitch);
            play.Do("wait 0.02");
            Assert.Equal(1, Play.Get<PlayerCar_Script>("Ambulance3").CurrentGear);
            Assert.Equal(1000 * 2.71f / 3000 + 1, Play.Get<AudioSource>("Ambulance3").pitch, 3);
        }
    }

    [Fact]
    public void MiniMapTurnsThePlayerIconFlashesThePatientThenShowsHospitalAndCylinders()
    {
        using (var play = new Play().Drive())
        {
            play.Do("move Ambulance3 250 250 90");
            Assert.Equal(90, Play.Drawn("player_icon").angle, 1);
            int shown = 0;
            // 61 steps of 0.02 seconds cover 1.22 seconds, and the patient icon is drawn in
            // exactly 40 of them, so it flashes rather than staying on.
            for (int frame = 0; frame < 61; frame++)
            {
                play.Do("wait 0.02");
                if (Play.Shows("patient_icon"))
                    shown++;
            }
            Assert.Equal(40, shown);
            play.PickUp();
            Assert.False(Play.Shows("patient_icon"));
            // Once the patient is picked up, the hospital icon and three cylinder icons appear
            // within 0.42 seconds.
            play.Do("wait 0.42");
            Assert.True(Play.Shows("hospital_icon"));
            Assert.Equal(3, GUI.drawn.Count(d => d.texture == "cylinder_icon"));
        }
    }

    [Fact]
    public void PickUpPausesForTheOxygenDialogThenStartsThirtySecondsOfOxygen()
    {
        using (var play = new Play().Drive().Do("goto patient"))
        {
            Assert.True(MiniMap.IS_PICK_PATIENT);
            Assert.Null(GameObject.Find("patient"));
            Assert.True(Play.Shows("oxygen_cylinder-dialog"));
            // The oxygen dialog stops time: Time.time must not move during the 1 second wait.
            float time = Time.time;
            play.Do("wait 1");
            Assert.Equal(time, Time.time);
            play.Do("click 640 540", "wait 0.02");
            Assert.False(Play.Shows("oxygen_cylinder-dialog"));
            Assert.True(Play.Shows("oxygen_bar_100"));
            // Clicking (640, 540) closes the dialog and sets the timer to the paused time plus 30,
            // cut to a whole number.
            Assert.Equal((int)(time + 30), HealthBar.oxygin_bar_timer);
        }
    }

    [Fact]
    public void OxygenRunsDownACylinderRefillsItAndEmptyCrashes()
    {
        using (var play = new Play().Drive().PickUp().Do("wait 10"))
        {
            Assert.False(Play.Shows("oxygen_bar_100"));
            // After 10 seconds the full bar is gone, and touching Oxygen_Cylinder_2 refills it.
            // The car is still running 28 seconds later and crashed by 30.5 seconds, so a refill
            // lasts about 30 seconds.
            play.Do("collide Oxygen_Cylinder_2");
            Assert.True(Play.Shows("oxygen_bar_100"));
            play.Do("wait 28");
            Assert.False(PlayerCar_Script.IsCrashed);
            play.Do("wait 2.5");
            Assert.True(PlayerCar_Script.IsCrashed);
        }
    }

    [Fact]
    public void DeliveryScoresSavesALifeAndKeepsTheBestCount()
    {
        using (var play = new Play("Maximum_Lives_Saved=1").Drive().PickUp().Do("goto Hospital"))
        {
            Assert.True(Play.Shows("hospital_reach"));
            // Reaching the hospital stops time until the dialog button at (1100, 680) is clicked.
            Assert.Equal(0, Time.timeScale);
            play.Do("click 1100 680");
            Assert.Equal(100, PlayerCar_Script.score_counter);
            Assert.Equal(1, PlayerPrefs.GetInt("Lives_Saved"));
            // The maximum stays at 1 because one life saved does not exceed the stored 1; the
            // second delivery raises it to 2.
            Assert.Equal(1, PlayerPrefs.GetInt("Maximum_Lives_Saved"));
            Assert.Equal(100, PlayerPrefs.GetInt("EarnedMoney"));
            Assert.False(MiniMap.IS_PICK_PATIENT);
            play.Do("wait 8.1", "goto patient");
            // The second pick-up, made 8.1 seconds later, shows no oxygen dialog.
            Assert.False(Play.Shows("oxygen_cylinder-dialog"));
            play.Do("goto Hospital", "click 1100 680");
            Assert.Equal(2, PlayerPrefs.GetInt("Maximum_Lives_Saved"));
            Assert.Equal(200, PlayerPrefs.GetInt("EarnedMoney"));
        }
    }

    [Fact]
    public void LifeBarShrinksEachSecondFromTheIntroAndCrashesAtZero()
    {
        using (var play = new Play().Drive())
        {
            // The red bar is 0.28 * 1280 = 358.4 wide, and the green bar shrinks by 358.4 / 180,
            // about 1.99 per second, so 10 seconds take about 19.9 off.
            Assert.Equal(0.28f * 1280, Play.Drawn("red-bar").rect.width, 1);
            Assert.Single(GUI.drawn, d => d.texture == "green-bar");
            float width = Play.Drawn("green-bar").rect.width;
            play.Do("wait 10");
            Assert.Equal(width - 10 * 0.28f * 1280 / 180, Play.Drawn("green-bar").rect.width, 0);
            // The crash comes between 1.1 and 0.9 seconds before HealthBar.life_bar_timer.
            play.Wait(HealthBar.life_bar_timer - Time.time - 1.1f);
            Assert.False(PlayerCar_Script.IsCrashed);
            play.Do("wait 0.2");
            Assert.True(PlayerCar_Script.IsCrashed);
        }
    }

    [Fact]
    public void CrashDialogShowsLivesShowsOneAdAndRestartsOrLeaves()
    {
        using (var play = new Play("Maximum_Lives_Saved=4").Drive().PickUp().Do("wait 31", "key escape", "wait 1"))
        {
            Assert.True(Play.Shows("gamover_dialog"));
            Assert.False(PlayerCar_Script.IsPaused);
            Assert.True(Play.ShowsText(" Lives  Saved : 0"));
            Assert.True(Play.ShowsText(" Max Lives Saved   : 4"));
            // Two chartboost ads have been printed by this point, and a second crash prints
            // exactly one more.
            Assert.Equal(2, play.Printed("ad: chartboost interstitial Default"));
            // (640, 290) restarts: main-sceen is loaded a second time and time runs again at scale
            // 1.
            play.Do("click 640 290");
            Assert.Equal(2, play.Printed("scene main-sceen"));
            Assert.Equal(1, Time.timeScale);
            play.Do("wait 8.1").PickUp().Do("wait 31");
            Assert.Equal(3, play.Printed("ad: chartboost interstitial Default"));
            play.Do("click 640 430");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
    }

    [Fact]
    public void PauseButtonOrEscapeStopsTimeUntilResumeRestartOrMainMenu()
    {
        using (var play = new Play().Drive().Do("click 100 40"))
        {
            Assert.True(Play.Shows("paused_dialougbox"));
            // The pause brings a second heyzap line on top of the one printed at start.
            Assert.Equal(2, play.Printed("ad: heyzap interstitial"));
            float time = Time.time;
            play.Do("wait 1");
            Assert.Equal(time, Time.time);
            play.Do("click 640 270", "wait 0.02");
            Assert.False(Play.Shows("paused_dialougbox"));
            Assert.NotEqual(time, Time.time);
            play.Do("key escape");
            Assert.True(Play.Shows("paused_dialougbox"));
            // Escape toggles the pause dialog; (640, 420) on it restarts the scene, and (640, 560)
            // leaves to MainMenu.
            play.Do("key escape", "key escape", "click 640 420");
            Assert.Equal(2, play.Printed("scene main-sceen"));
            play.Do("key escape", "click 640 560");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
    }

    [Fact]
    public void CameraButtonCyclesNormalTopFrontAndNormal()
    {
        using (var play = new Play().Drive())
        {
            Transform car = GameObject.Find("Ambulance3").transform;
            play.Do("click 100 150");
            Assert.False(Camera.GetComponent<SmoothFollow>().enabled);
            // Top view: 30 above and 2 behind the car, looking straight down.
            Assert.True(Vector3.Distance(car.position + Vector3.up * 30 - Vector3.forward * 2, Camera.position) < 0.01f);
            Assert.True(Vector3.Distance(-Vector3.up, Camera.forward) < 0.01f);
            play.Do("click 100 150");
            // Front view: 3.4 ahead of the car and 4.4 up, pitched down 20 degrees; the third
            // click returns to SmoothFollow, and the fourth starts the cycle again.
            Assert.True(Vector3.Distance(car.position + Vector3.forward * 3.4f + Vector3.up * 4.4f, Camera.position) < 0.01f);
            Assert.Equal(20, Camera.eulerAngles.x, 1);
            play.Do("click 100 150");
            Assert.True(Camera.GetComponent<SmoothFollow>().enabled);
            play.Do("click 100 150");
            Assert.False(Camera.GetComponent<SmoothFollow>().enabled);
        }
    }

    [Fact]
    public void SirenAndRadioPlayOnceThenTheLoopingSirenMutedWhenOffOrPaused()
    {
        using (var play = new Play().Do("click 1000 170", "wait 1"))
        {
            // The intro plays the siren and radio once each, and the looping siren has started by
            // 8.2 seconds.
            Assert.Equal(1, play.Printed("sound police_siron"));
            Assert.Equal(1, play.Printed("sound police_radio2"));
            Assert.Equal(0, play.Printed("sound ambulance_siron_2"));
            play.Do("wait 7.2");
            Assert.Equal(1, play.Printed("sound ambulance_siron_2"));
            AudioSource siren = Play.Get<AudioSource>("Main Camera");
            Assert.True(siren.loop);
            Assert.Equal("ambulance_siron_2", siren.clip.name);
            Assert.False(siren.mute);
            play.Do("key escape", "wait 0.02");
            Assert.True(siren.mute);
            // After resuming, the click at (90, 250) turns sound off, and the siren stays muted.
            play.Do("key escape", "click 90 250", "wait 0.02");
            Assert.False(PlayerCar_Script.IS_Sound_On);
            Assert.True(siren.mute);
        }
    }

    [Fact]
    public void TrafficAppearsAheadDrivesAndSidestepsWhileTheAiAmbulanceFetchesAndReturns()
    {
        using (var play = new Play().Do("click 1000 170", "wait 5.1"))
        {
            Assert.Equal(1, Play.Traffic);
            Transform vehicle = Engine.Active().Single(o => o.GetComponent<AI_Translation>() != null).transform;
            Assert.InRange(vehicle.position.z, 450, 453);
            float x = vehicle.position.x, z = vehicle.position.z;
            play.Goto(x + 1, z + 6);
            // At (x + 1, z + 6) from the car the vehicle moves 25 * 0.02 = 0.5 forward per step
            // and 0.15 to lower x.
            Assert.Equal(25 * 0.02f, vehicle.position.z - z, 2);
            Assert.Equal(x - 0.15f, vehicle.position.x, 2);
            NavMeshAgent agent = Play.Get<NavMeshAgent>("AI_Ambulance");
            // The AI ambulance heads for the patient, then for HOSPITAL_gate after the pick-up,
            // then for (30, 0, 30) once it reaches the gate.
            Assert.Equal(MiniMap.patient_pos, agent.destination);
            play.Do("wait 3").PickUp();
            Vector3 gate = GameObject.Find("HOSPITAL_gate").transform.position;
            Assert.Equal(gate, agent.destination);
            play.Goto(gate.x, gate.z, "AI_Ambulance").Do("wait 0.02");
            Assert.Equal(new Vector3(30, 0, 30), agent.destination);
        }
    }

    [Fact]
    public void WheelMeshesFollowSteerAngleAndRpm()
    {
        using (var play = new Play().Drive().Do("touch 1 250 540", "touch 1 169.6 620", "wait 0.04"))
        {
            Transform mesh = GameObject.Find("FL_Wheel").transform;
            Assert.Equal(Play.FrontLeft.steerAngle, mesh.eulerAngles.y, 2);
            // The wheel mesh copies the front collider's steer angle and sits 0.1 below it.
            Assert.True(Vector3.Distance(Play.FrontLeft.transform.position - Vector3.up * 0.1f, mesh.position) < 0.001f);
            play.Do("spin 100");
            Vector3 before = mesh.up;
            play.Do("wait 0.02");
            // At 100 rpm the wheel turns 100 * 6 = 600 degrees a second, so 12 degrees in 0.02
            // seconds. The chord between two unit vectors is 2 * sin(6 degrees), about 0.209.
            Assert.Equal(2 * Math.Sin(100 * 6 * 0.02 / 2 * Math.PI / 180), Vector3.Distance(before, mesh.up), 3);
        }
    }

    [Fact]
    public void AdsShowAtStartAndChartboostOnTheBackKey()
    {
        using (var play = new Play().Do("wait 1"))
        {
            // At start each network shows one interstitial, and escape adds a second chartboost.
            Assert.Equal(1, play.Printed("ad: admob interstitial"));
            Assert.Equal(1, play.Printed("ad: heyzap interstitial"));
            Assert.Equal(1, play.Printed("ad: chartboost interstitial Default"));
            play.Do("key escape");
            Assert.Equal(2, play.Printed("ad: chartboost interstitial Default"));
        }
    }
}
