/*
 * Checks the limits the driving tests rely on: the oxygen bar picture for each second left, the 20
 * unit pick-up and delivery radius, gear changes by rpm, and traffic held back while the wheel is
 * turned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the driving jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void OxygenPictureStepsDownByBandsAndTheCarCrashesAtZero()
    {
        // The picture for each whole second left, from 30 down to 0.
        string[] bands = { "100", "100", "95", "90", "90", "90", "90", "90", "75", "75", "75", "75", "60", "60", "60",
                           "50", "50", "50", "40", "40", "40", "30", "30", "30", "20", "20", "20", "20", "10", "10", "0" };
        using (var play = new Play().Drive().PickUp())
        {
            // Samples every 0.1 seconds until the crash, keeping the last oxygen picture drawn for
            // each whole second left.
            var seen = new Dictionary<int, string>();
            int left = 30;
            while (!PlayerCar_Script.IsCrashed)
            {
                play.Do("wait 0.1");
                left = (int)(HealthBar.oxygin_bar_timer - Time.time);
                Drawing bar = GUI.drawn.FirstOrDefault(d => d.texture != null && d.texture.StartsWith("oxygen_bar_"));
                if (bar != null)
                    seen[left] = bar.texture;
            }
            Assert.Equal(0, left);
            // Every second from 0 to 29 must have been seen. Entry 30 - k of bands gives the
            // picture for k seconds left: 30 maps to 100 and 0 maps to 0.
            Assert.Equal(Enumerable.Range(0, 30), seen.Keys.Where(k => k < 30).OrderBy(k => k));
            foreach (var second in seen)
                Assert.Equal("oxygen_bar_" + bands[30 - second.Key], second.Value);
        }
    }

    [Fact]
    public void PickUpAndDeliveryHappenWithinTwentyUnitsOnly()
    {
        using (var play = new Play().Drive())
        {
            Vector3 patient = MiniMap.patient_pos, hospital = GameObject.Find("Hospital").transform.position;
            // 20.5 units from the patient does not pick up, but 19.5 does; the same 20 unit limit
            // holds at the hospital.
            play.Goto(patient.x, patient.z + 20.5f);
            Assert.False(MiniMap.IS_PICK_PATIENT);
            play.Goto(patient.x, patient.z + 19.5f);
            Assert.True(MiniMap.IS_PICK_PATIENT);
            play.Do("click 640 540").Goto(hospital.x + 20.5f, hospital.z);
            Assert.False(MiniMap.IS_HOSPITAL_REACH);
            play.Goto(hospital.x + 19.5f, hospital.z);
            Assert.True(MiniMap.IS_HOSPITAL_REACH);
        }
    }

    [Fact]
    public void GearsShiftUpAboveMaximumRpmDownBelowMinimumAndStayWhenNoneFits()
    {
        using (var play = new Play().Drive())
        {
            var car = Play.Get<PlayerCar_Script>("Ambulance3");
            var gears = new List<int>();
            // 1000 rpm keeps gear 1, 1200 shifts up to 2, 400 shifts down to 1, and 0 stays in 1
            // since no lower gear fits.
            foreach (float rpm in new[] { 1000f, 1200f, 400f, 0f })
            {
                play.Do(FormattableString.Invariant($"spin {rpm}"));
                gears.Add(car.CurrentGear);
            }
            Assert.Equal(new[] { 1, 2, 1, 1 }, gears);
        }
    }

    [Fact]
    public void TrafficWaitsWhileTheWheelIsTurned()
    {
        using (var play = new Play().Drive())
        {
            Assert.Equal(1, Play.Traffic);
            // With the wheel held for 8 seconds no second vehicle appears; half a second after
            // letting go, one does.
            play.Do("touch 1 250 540", "touch 1 169.6 620", "wait 8");
            Assert.Equal(1, Play.Traffic);
            play.Do("release 1", "wait 0.5");
            Assert.Equal(2, Play.Traffic);
        }
    }
}
