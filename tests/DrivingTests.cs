/*
 * Plays level 1 through typed host commands and checks the gameplay rules against static state in
 * TrainController and Constants, tagged scene objects and the printed output. Each test begins
 * with Drive, which saves a steering type, loads the level and sets the accelerator, then moves
 * time on with Play waits or WaitUntil. Progress is measured by the z position of the object
 * tagged Cop: steering matters from about z 50, braking at z 118 stops in the first station, and
 * that station is passed by about z 167.
 */
using UnityEngine;
using Xunit;

// The jobs of the gameplay scene: driving, turns, dead end, stations, timer and camera.
public class DrivingTests : GameTest
{
    static TrainController Train => Tagged("Player").GetComponent<TrainController>();

    /// <summary>
    /// Each of the three messages must be active exactly when its name matches, so a second message
    /// showing alongside the expected one also fails the check.
    /// </summary>
    static void FailedMenuShowsOnly(string message)
    {
        var menu = Tagged("GameOverMenu").transform;
        foreach (var name in new[] { "WrongWay", "TimeOut", "StationMissed" })
            Assert.Equal(name == message, menu.FindChild(name).gameObject.activeSelf);
    }

    [Fact]
    public void AcceleratorBrakeAndSteeringDriveTheTrainAlongTheWaypoints()
    {
        Drive();
        Play("wait 6");
        // Drive set the slider to 0.4, which gives an accelerator input of 10; after 6 seconds the
        // speed has settled between 9 and 10.
        Assert.Equal(10f, Constants.accelInput, 3);
        Assert.InRange(TrainController.trainVelocity, 9f, 10f);
        // The speedometer shows the floored speed times 5: a speed of 9.6 gives 48.
        Assert.Equal(Mathf.FloorToInt(TrainController.trainVelocity * 5f).ToString(), Find("Speedometer").GetComponent<UILabel>().text);
        // Engine pitch is 1 plus speed over 50: a speed of 9.6 gives 1.192, compared to two
        // places.
        Assert.Equal(1 + TrainController.trainVelocity / 50f, Find("TrainEngine").GetComponent<AudioSource>().pitch, 2);
        foreach (var part in Train.TrainParts) Assert.True(part.position.z > 20);

        // Pressing the brake both zeroes the input and pulls the slider back to 0, so the later
        // slide to 0.4 is a real change.
        Play("press Brake");
        Assert.Equal(0, Constants.accelInput);
        Assert.Equal(0, Find("AccelSlider").GetComponent<UISlider>().sliderValue);
        Assert.Contains("Play BrakeSound", Output);
        Play("slide AccelSlider 0.4", "click Brake");
        Assert.Equal(0, Constants.accelInput);

        // While the thumb is held, the input stays at the slider's 1; 1.5 seconds after release it
        // has moved to 0.5, to two places.
        Play("press SteeringThumb", "slide SteeringSlider 1", "wait 1");
        Assert.Equal(1f, Constants.steeringInput);
        Play("release SteeringThumb", "wait 1.5");
        Assert.Equal(0.5f, Constants.steeringInput, 2);
    }

    [Fact]
    public void HeldSteeringTakesTheRightTurnAndEachCoachFacesTheCarAhead()
    {
        Drive();
        // Steering only once past z 50 takes the turn, while steering from the start, as in the
        // dead-end test, does not.
        WaitUntil(() => Engine.position.z > 50);
        Play("press SteeringThumb", "slide SteeringSlider 1");
        WaitUntil(() => Engine.position.z > 75);
        Assert.Equal(1, Train.wayPointCounter);
        Assert.Null(Find("RightTurn"));
        Assert.True(Engine.position.x > 5);

        var coach = Train.TrainParts[1];
        // A coach faces the engine's third child, not the engine itself, within 0.01 between unit
        // vectors.
        var ahead = (Engine.GetChild(2).position - coach.position).normalized;
        Assert.True(Vector3.Distance(coach.rotation * Vector3.forward, ahead) < 0.01f);
    }

    [Fact]
    public void ATurnNotSteeredIntoKeepsThePath()
    {
        Drive();
        Play("press SteeringThumb", "slide SteeringSlider 0.1");
        WaitUntil(() => Engine.position.z > 90);
        // Even without the turn, the waypoint counter advances and RightTurn is removed, yet x
        // stays 0 to three places.
        Assert.Equal(0f, Engine.position.x, 3);
        Assert.Equal(1, Train.wayPointCounter);
        Assert.Null(Find("RightTurn"));
    }

    [Fact]
    public void TheDeadEndBreaksUpTheTrainAndEndsTheGameTheWrongWay()
    {
        Drive();
        Play("press SteeringThumb", "slide SteeringSlider 1");
        WaitUntil(() => Constants.isGameOver);
        foreach (var part in Train.TrainParts) Assert.Null(part.parent);
        Assert.False(Train.TrainParts[1].GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Train.TrainParts[1].GetComponent<FixedJoint>());
        Assert.All(Train.Fire, fire => Assert.True(fire.activeSelf));
        Assert.Contains("Play BlastSound", Output);
        Assert.Null(Tagged("HudMenu"));

        // The failure menu appears only after about two seconds, hence each 2.1 second wait.
        Play("wait 2.1");
        FailedMenuShowsOnly("WrongWay");
    }

    [Fact]
    public void AStationStopShowsTheStationCameraForFourSeconds()
    {
        Drive();
        WaitUntil(() => Engine.position.z > 118);
        Play("click Brake");
        // The HUD is removed while the station view shows, and it returning marks the end of the
        // stop.
        WaitUntil(() => Tagged("HudMenu") == null);
        Assert.Equal(0, TrainController.trainVelocity);
        var camera = Tagged("MainCamera").transform;
        Assert.Equal(Find("StationView").transform.position, camera.position);

        Play("wait 4.1");
        Assert.NotNull(Tagged("HudMenu"));
        Assert.Equal(Find("ChaseView").transform.position, camera.position);
        Play("slide AccelSlider 0.4");
        WaitUntil(() => Engine.position.z > 170);
        // Running on past z 170 with no game over shows the stop counted for the station.
        Play("wait 3");
        Assert.False(Constants.isGameOver);
    }

    [Fact]
    public void AStationPassedTooFastEndsTheGameWithTheStationMissed()
    {
        Drive();
        WaitUntil(() => Constants.isGameOver);
        // With no braking, the game ends only once the engine has passed the station at about z
        // 167.
        Assert.True(Engine.position.z > 167);
        Assert.NotNull(Tagged("MainCamera").GetComponent<CameraManager>());
        Play("wait 2.1");
        FailedMenuShowsOnly("StationMissed");
    }

    [Fact]
    public void StoppingAtTheLastStationCompletesTheLevel()
    {
        Drive();
        StopAtStation();
        WaitUntil(() => Engine.position.z > 240);
        // Steering 0 here, the other end from the turn taken at z 50, leads to the last station
        // near x -40 and z 345.
        Play("press SteeringThumb", "slide SteeringSlider 0");
        WaitUntil(() => Engine.position.x < -39 && Engine.position.z > 345);
        Play("click Brake");
        WaitUntil(() => Constants.isMissionComplete);
        Assert.Contains("Play WinningSound", Output);
        Assert.Null(Tagged("LevelCompleteMenu"));
        Play("wait 2.1");
        Assert.NotNull(Tagged("LevelCompleteMenu"));
        Assert.False(Constants.isGameOver);
    }

    [Fact]
    public void TheTimerCountsDownAndRunsOutWithTheTimeOutMessage()
    {
        Drive();
        // Braking first keeps the train at rest so nothing but the timer can end the game; about
        // 10.5 seconds into the level, 79 to 80 seconds remain, and 80 more seconds use them up.
        Play("click Brake", "wait 10");
        Assert.StartsWith("01:19:", Find("Timer").GetComponent<UILabel>().text);
        Play("wait 80");
        Assert.True(Constants.isGameOver);
        Play("wait 2.1");
        FailedMenuShowsOnly("TimeOut");
    }

    [Fact]
    public void TheCameraButtonMovesThroughTheViewPoints()
    {
        Drive();
        var camera = Tagged("MainCamera").transform;
        foreach (var view in new[] { "CabView", "SideView", "ChaseView" })
        {
            Play("click CameraButton");
            // The third click brings the camera back to the chase view, the view it returns to
            // after a station stop.
            Assert.Equal(Find(view).transform.position, camera.position);
        }
    }
}
