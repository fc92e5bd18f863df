/*
 * Runs a whole scene through text commands such as "press play", "mouse x y", "click" and "wait
 * s", each handed to Program.Run, which must accept it. After the commands, the tests check what
 * the scene shows: the camera's pose, the dogs under the generator, the cash and timer text, the
 * poster's animator values and the hat store. The helpers turn a dog into a screen point and send
 * it as a mouse command, so a test finds the dog a window describes in the same way a player
 * would. xUnit builds a new GameTests for each Fact, so each test gets its own Scene and its own
 * opening frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dogs.Description;
using Dogs.Procedural;
using Dogs.RNG;
using Dogs.Tools;
using UnityEngine;
using Xunit;

// The engine's stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene as the start builds it, with the start's own commands, finding dogs as a
/// player would: by pointing at them and reading the window.
/// </summary>
public class GameTests
{
    readonly Scene scene = new Scene();

    /// <summary>
    /// The frame runs once for each test instance, before that test sends any command.
    /// </summary>
    public GameTests() => Engine.Frame();

    void Do(params string[] lines)
    {
        foreach (string line in lines)
            Assert.True(Program.Run(scene, line), line);
    }

    /// <summary>
    /// The generator's direct children are read afresh on each use, so the list follows dogs that
    /// were spawned or destroyed since the last read.
    /// </summary>
    List<Transform> Dogs => scene.generator.transform.Cast<Transform>().ToList();
    float Yaw => scene.camera.transform.rotation.eulerAngles.y;
    /// <summary>
    /// Only the leading pound sign is stripped before parsing, so "£9" gives 9.
    /// </summary>
    int Cash => int.Parse(scene.cash.text.TrimStart('£'));
    bool WindowShown => scene.windowText.gameObject.activeInHierarchy;

    /// <summary>
    /// The 540 keeps the remainder positive, and the result lies in 0..180. For a = 350 and b = 10:
    /// 340 % 360 = 340, then 880 % 360 = 160, then 160 - 180 = -20, so the angle is 20.
    /// </summary>
    static float AngleBetween(float a, float b) => Math.Abs(((a - b) % 360 + 540) % 360 - 180);

    // The camera eases towards its board and may stop a little short of it.
    void AssertCameraAt(float x, float y, float z, float yaw)
    {
        Assert.True(Vector3.Distance(scene.camera.transform.position, new Vector3(x, y, z)) < 0.5f, scene.camera.transform.position.ToString());
        Assert.True(AngleBetween(Yaw, yaw) < 3, Yaw.ToString());
    }

    void PointAt(Transform dog)
    {
        Vector3 point = scene.ScreenPoint(dog);
        // Invariant formatting keeps a '.' as the decimal point in any culture, so the coordinates
        // arrive in a form the command reader can parse.
        Do(FormattableString.Invariant($"mouse {point.x} {point.y}"));
    }

    /// <summary>
    /// Points at each dog in turn until the window shows, or does not show, the poster's name.
    /// </summary>
    void PointAtDog(bool wanted)
    {
        foreach (Transform dog in Dogs)
        {
            PointAt(dog);
            // Matching the name with its line break means the whole first line must equal the
            // poster's name, so "Rex" does not match a window for "Rexy".
            if (WindowShown && scene.windowText.text.StartsWith(scene.posterText.text + "\n") == wanted)
                return;
        }
        Assert.Fail("no such dog in view");
    }

    /// <summary>
    /// Every child of the dog except the one body that carries BodyConnections counts as a hat.
    /// </summary>
    static IEnumerable<string> Hats(Transform dog) =>
        dog.Cast<Transform>().Where(c => !c.GetComponent<BodyConnections>()).Select(c => c.gameObject.name);

    [Fact]
    public void EachButtonMovesTheCameraToItsBoardWhileTheBlockerCatchesPresses()
    {
        // The count is taken before any press, so the final check proves that the camera moves
        // leave no extra sound instances alive.
        int liveSounds = FMODUnity.RuntimeManager.LiveInstances;
        Do("press job");
        Assert.True(scene.menu.panelBlocker.activeSelf);
        // This shop press arrives while the blocker is up, so it is swallowed and the camera
        // settles on the job board at yaw 90. Only the next shop press turns the camera to 180.
        Do("press shop", "wait 1.5");
        AssertCameraAt(10, 2, -30, 90);
        Assert.False(scene.menu.panelBlocker.activeSelf);
        Do("press shop", "wait 1.5");
        AssertCameraAt(10, 2, -30, 180);
        Do("press credits", "wait 1.5");
        AssertCameraAt(10, 2, -30, 0);
        Do("press back", "wait 1.5");
        AssertCameraAt(0, 2, -30, 180);
        Assert.Equal(liveSounds, FMODUnity.RuntimeManager.LiveInstances);
    }

    [Fact]
    public void PlayPutsTheWantedDogsNameOnThePosterAndOneDogAtEachSpawnPoint()
    {
        Do("press play");
        Assert.True(scene.menu.wantedPoster.activeSelf);
        Assert.True(scene.poster.GetComponent<Animator>().GetBool("Wanted"));
        // Positions are compared as sorted strings, so each spawn point must hold exactly one dog,
        // whatever the order.
        Assert.Equal(scene.spawnPoints.Select(p => p.position.ToString()).OrderBy(p => p), Dogs.Select(d => d.position.ToString()).OrderBy(p => p));
        Assert.Single(Dogs, dog => dog.GetComponent<Dog>().data.information.dogName == scene.posterText.text);
        foreach (Transform dog in Dogs)
        {
            DogData data = dog.GetComponent<Dog>().data;
            // Single uses Object's bool conversion, so exactly one child may carry a live
            // BodyConnections.
            BodyConnections body = dog.Cast<Transform>().Select(c => c.GetComponent<BodyConnections>()).Single(b => b);
            Assert.Equal(data.body.partName, body.gameObject.name);
            var parts = new[] { (body.headPosition, data.head), (body.tailPosition, data.tail), (body.collarPosition, data.collar) }
                .Concat(body.earPosition.Select(p => (p, data.ears)))
                .Concat(body.frontLegs.Select(p => (p, data.frontLegs)))
                .Concat(body.backLegs.Select(p => (p, data.backLegs)));
            foreach ((Transform point, BodyPart part) in parts)
                Assert.Equal(part.partName, Assert.Single(point.Cast<Transform>()).gameObject.name);
        }

        // Camera control stays off for the first half second of a round and is back on by 1.5 s,
        // when the timer reads 27 to 29.
        Do("wait 0.5");
        Assert.False(scene.camera.GetComponent<CameraMovement>().enabled);
        Do("wait 1");
        Assert.True(scene.camera.GetComponent<CameraMovement>().enabled);
        Assert.InRange(int.Parse(scene.timerText.text), 27, 29);
    }

    [Fact]
    public void PointingAtADogShowsItsNameAndDescriptionsUntilThePointerLeaves()
    {
        Do("press play", "wait 1.5");
        PointAt(Dogs[0]);
        Assert.True(WindowShown);
        Assert.Contains(scene.windowText.text, Dogs.Select(dog => dog.GetComponent<Dog>().data.information)
            .Select(info => info.dogName + "\n" + string.Concat(info.descriptions.Select(d => d.description + "\n"))));
        // The bottom edge of the screen is expected to hit no dog, so the window closes within a
        // tenth of a second.
        Do("mouse 640 719", "wait 0.1");
        Assert.False(WindowShown);
    }

    [Fact]
    public void PickingTheWantedDogPaysARewardStopsTheTimerAndReturnsToTheMainBoard()
    {
        Do("press play", "wait 1.5");
        PointAtDog(wanted: true);
        Do("click", "wait 0.1");
        // Cash starts at 0 in a fresh scene, so the reward itself lies between 7 and 11.
        Assert.InRange(Cash, 7, 11);
        Assert.False(scene.timerText.gameObject.activeSelf);
        Do("wait 3.5");
        AssertCameraAt(0, 2, -30, 180);
        Assert.False(scene.menu.wantedPoster.activeSelf);
    }

    [Fact]
    public void AWrongDogOrTheTimeRunningOutEndsTheRoundUnpaidAndTheNextRoundStartsAfresh()
    {
        Do("press play", "wait 1.5");
        PointAtDog(wanted: false);
        Do("click", "wait 3.5");
        Assert.Equal(0, Cash);
        Assert.False(scene.timerText.gameObject.activeSelf);
        AssertCameraAt(0, 2, -30, 180);

        // At 29 s the round is still on and every dog remains. By 30.5 s it has ended, with no pay
        // and the poster no longer wanted.
        Do("press play", "wait 29");
        Assert.True(scene.timerText.gameObject.activeSelf);
        Assert.Equal(scene.spawnPoints.Length, Dogs.Count);
        Do("wait 1.5");
        Assert.False(scene.timerText.gameObject.activeSelf);
        Assert.False(scene.poster.GetComponent<Animator>().GetBool("Wanted"));
        Assert.Equal(0, Cash);
    }

    [Fact]
    public void TheCaseUnlocksAHatNotYetBoughtForItsPriceAndLocksBuyForThreeSeconds()
    {
        // Marking hats[0] as bought forces the case to pick another hat, and 25 going down to 15
        // shows a price of 10.
        scene.hats.hats[0].isPurchased = true;
        scene.money.moneyAmount = 25;
        Do("press buy");
        Hat hat = Assert.Single(scene.hats.unlockedHats);
        Assert.NotSame(scene.hats.hats[0], hat);
        Assert.True(hat.isPurchased);
        Assert.Equal(15, scene.money.moneyAmount);
        Assert.Equal("You got a " + hat.name + "!", scene.hatStatus.text);

        // A press 2.8 s after the first is still locked and charges nothing. After 3.1 s a press
        // buys again, so 15 goes down to 5.
        Do("press buy", "wait 2.8");
        Assert.Equal(15, scene.money.moneyAmount);
        Assert.True(scene.hatStatus.gameObject.activeSelf);
        Do("wait 0.3", "press buy");
        Assert.Equal(5, scene.money.moneyAmount);
        Assert.Equal(2, scene.hats.unlockedHats.Distinct().Count());
    }

    [Fact]
    public void TheCaseChargesNothingWithoutEnoughMoneyOrWithEveryHatBought()
    {
        // 5 is below the price of 10.
        scene.money.moneyAmount = 5;
        Do("press buy");
        Assert.Equal("Not enough Money!", scene.hatStatus.text);
        Do("wait 3.1");
        Assert.False(scene.hatStatus.gameObject.activeSelf);

        foreach (Hat hat in scene.hats.hats)
            hat.isPurchased = true;
        scene.money.moneyAmount = 25;
        Do("press buy");
        Assert.Equal("No more hats to purchase!", scene.hatStatus.text);
        Assert.Equal(25, scene.money.moneyAmount);
        Assert.Empty(scene.hats.unlockedHats);
    }

    [Fact]
    public void SpawnedDogsWearOnlyUnlockedHatsOrTheCatHat()
    {
        SpawnRandomHat hatSpawner = scene.dogPrefab.GetComponent<SpawnRandomHat>();
        // With no cat and every dog rolling a hat, the dogs wear nothing while no hat is unlocked.
        Engine.Set(hatSpawner, "catChance", 0f);
        Engine.Set(hatSpawner, "spawnChance", 1f);
        Do("press play", "wait 1.5");
        Assert.All(Dogs, dog => Assert.Empty(Hats(dog)));

        scene.money.moneyAmount = 10;
        // 10 buys exactly one hat, so each dog must then wear that hat.
        Do("press buy", "press play", "wait 1.5");
        Assert.All(Dogs, dog => Assert.Equal(scene.hats.unlockedHats[0].name + "(Clone)", Assert.Single(Hats(dog))));

        Engine.Set(hatSpawner, "catChance", 1f);
        Do("press play", "wait 0.1");
        Assert.All(Dogs, dog => Assert.Equal("Cat(Clone)", Assert.Single(Hats(dog))));
    }

    [Fact]
    public void DogsWanderFromTheirSpawnPoints()
    {
        Do("press play", "wait 8");
        // At least one dog must be more than 1 unit from every spawn point after 8 s.
        Assert.Contains(Dogs, dog => scene.spawnPoints.All(p => Vector3.Distance(p.position, dog.position) > 1));
    }

    [Fact]
    public void TheCameraTurnsAtTheScreenEdgesUpToItsClamps()
    {
        Do("press play", "wait 1.5");
        float start = Yaw;
        // At the right edge the yaw moves 10 to 49 degrees in the first second, then holds at 50
        // past the start. The left edge holds it at 50 before the start.
        Do("mouse 1279 360", "wait 1");
        Assert.InRange(AngleBetween(Yaw, start), 10, 49);
        Do("wait 5");
        Assert.True(AngleBetween(Yaw, start + 50) < 1);
        Do("mouse 0 360", "wait 10");
        Assert.True(AngleBetween(Yaw, start - 50) < 1);
    }

    [Fact]
    public void ThePosterSlidesInOnPointerEnterAndOutOnExit()
    {
        Animator poster = scene.poster.GetComponent<Animator>();
        Do("poster in");
        Assert.Equal(1, poster.GetFloat("PosterToggle"));
        Do("poster out");
        Assert.Equal(0, poster.GetFloat("PosterToggle"));
    }

    [Fact]
    public void TheStartTellsOfLinesItCannotReadAndStopsWhenExitQuits()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Exit comes before play, so the missing "Wanted=True" shows that the play line was never
        // run.
        Console.SetIn(new StringReader("jump\npress exit\npress play\n"));
        Console.SetOut(output);
        Program.Main();
        Console.SetOut(console);
        Assert.Contains("can't read: jump", output.ToString().Split('\n'));
        Assert.DoesNotContain("Wanted=True", output.ToString());
    }

    [Fact]
    public void DogsDuplicateEachOtherWhenTheyShareAName()
    {
        DogData Named(string name)
        {
            DogData data = ScriptableObject.CreateInstance<DogData>();
            data.information = ScriptableObject.CreateInstance<DogInformation>();
            data.information.dogName = name;
            return data;
        }
        // Only the dog names are set, so the names alone decide the result.
        Assert.True(DogTools.IsDuplicated(Named("Rex"), Named("Rex")));
        Assert.False(DogTools.IsDuplicated(Named("Rex"), Named("Luna")));
    }
}
