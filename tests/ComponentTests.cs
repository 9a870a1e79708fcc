/*
 * Unit tests that drive each game component through the engine's frame loop and check the events,
 * values and widget states it produces. A test builds its objects with Add, wires private fields
 * with Set, then advances time with Engine.Run, Frames or Until and asserts on the results. Some
 * setups keep a GameObject inactive while its components are added and wired, so the code that
 * runs on activation already sees its references. Probe gathers the messages that components send
 * into one static log. The constructor clears that log and the EngineTest base resets the engine,
 * so each test starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using UnityEngine;
using Xunit;

// Receives the messages that components send (SendMessage) and logs them in order.
public class Probe : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every Probe in every test, so the ComponentTests constructor clears it
    /// before each test runs.
    /// </summary>
    public static List<string> Log = new List<string>();
    void Trigger() { Log.Add("trigger"); }
    void OnClick() { Log.Add("click"); }
    void OnCursorHit(GameObject go) { Log.Add("hit " + go.name); }
    void OnCursorNoHit() { Log.Add("no hit"); }
}

public class ComponentTests : EngineTest
{
    [Serializable]
    public class Sample { public string name; public int[] values; }

    public ComponentTests() { Probe.Log.Clear(); }

    // Sets a serialised field as the scene would.
    internal static void Set(object o, string field, object value)
    {
        // GetField with NonPublic does not return private fields that a base class declares, so
        // the loop climbs BaseType until some class in the chain declares the field; if none does,
        // t becomes null and the call throws.
        var t = o.GetType();
        while (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null) t = t.BaseType;
        t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    }

    internal static T Add<T>(string name = "go") where T : Component { return new GameObject(name).AddComponent<T>(); }

    static void Frames(int n) { while (n-- > 0) Engine.Frame(); }

    static void Until(Func<bool> done)
    {
        // Polls for at most 500 frames with a 5 ms sleep after each, so work on other threads,
        // such as the loopback server or file reads, gets about 2.5 seconds to finish before the
        // assertions run.
        for (int i = 0; i < 500 && !done(); i++) { Engine.Frame(); Thread.Sleep(5); }
    }

    [Fact]
    public void TimerTicksPausesResumesAndCompletesOnItsRepeatCount()
    {
        var t = Add<Timer>();
        var log = new List<string>();
        t.OnTimer += s => log.Add("tick" + Mathf.RoundToInt(s.CurrentTime));
        t.OnPause += s => log.Add("pause");
        t.OnResume += s => log.Add("resume");
        t.OnComplete += s => log.Add("done");
        t.OnReset += s => log.Add("reset");
        // With an interval of 1 second and two repeats, the expected sequence is tick1 at 1.1 s;
        // nothing during the 3 paused seconds; tick2 at 1.1 s after the resume; then done and
        // reset together.
        t.repeatTimes = 2;
        t.StartTimer(1f);
        // The extra 0.1 s of each run lets the tick that falls due at 1 s happen inside the run.
        Engine.Run(1.1f);
        t.PauseTimer();
        Engine.Run(3);
        t.ResumeTimer();
        Engine.Run(1.1f);
        Assert.Equal(new[] { "tick1", "pause", "resume", "tick2", "done", "reset" }, log);
        Assert.False(t.Running);
    }

    [Fact]
    public void TimerEndsOnItsRepeatCountBeforeItsEndTimeAndSnapsToTheEndTimeAfterItsDelay()
    {
        var a = Add<Timer>();
        var b = Add<Timer>();
        // a has two repeats of a 1 s interval, which finish at 2 s, before its endTime of 5 s. b
        // has a 1 s delay, speed 2 and endTime 3.
        a.repeatTimes = 2; a.endTime = 5;
        b.endTime = 3; b.delay = 1; b.speed = 2;
        float aEnd = 0, bEnd = 0;
        a.OnComplete += s => aEnd = s.CurrentTime;
        b.OnComplete += s => bEnd = s.CurrentTime;
        a.StartTimer(1f);
        b.StartTimer(1f);
        Engine.Run(0.45f);
        // After 0.45 s, b is still inside its 1 s delay, so its time has not started moving.
        Assert.Equal(0f, b.CurrentTime);
        Engine.Run(3);
        Assert.Equal(2, Mathf.RoundToInt(aEnd));
        // Compared exactly, not rounded: b's final time is set to its endTime of 3 rather than to
        // wherever the last frame left it.
        Assert.Equal(3f, bEnd);
    }

    [Fact]
    public void CountdownCountsDownToItsEndTimeAndCompletes()
    {
        var c = Add<Countdown>();
        c.startTime = 3; c.endTime = 0.5f;
        var ticks = new List<float>();
        bool done = false;
        // Rounds to the nearest half so frame jitter does not matter: from 3 down to 0.5 in 1 s
        // ticks gives 2, 1 and then the end value 0.5.
        c.OnTimer += s => ticks.Add(Mathf.Round(s.CurrentTime * 2) / 2);
        c.OnComplete += s => done = true;
        c.StartTimer(1f);
        Engine.Run(3.1f);
        Assert.Equal(new[] { 2f, 1f, 0.5f }, ticks);
        Assert.True(done);
        Assert.Equal(0.5f, c.CurrentTime);
    }

    [Fact]
    public void ClockRunsTurnsItsHandsAndFiresThenDropsItsActions()
    {
        var c = Add<Clock>();
        var fired = new List<string>();
        // Two actions share 3:30:00 and two share 9:00:00, to test lookups and removals that match
        // by time.
        foreach (var a in new[] { new ClockAction("a", 3, 30, 0), new ClockAction("b", 3, 30, 0), new ClockAction("c", 9, 0, 0), new ClockAction("d", 9, 0, 0) })
        {
            a.OnCalled += x => fired.Add(x.Name);
            c.AddAction(a);
        }
        Assert.Equal(2, c.GetActionsByTime(3, 30).Count);
        Assert.Equal("c", c.GetActionByName("c").Name);
        Assert.True(c.RemoveActionByName("c"));
        // Removing "c" by name leaves only "d" at 9:00, so the removal by time reports a count of
        // 1.
        Assert.Equal(1, c.RemoveActionByTime(9, 0));
        c.Speed = 30;
        // At Speed 30 one frame advances the clock one second, so ten frames carry 3:29:50 to
        // 3:30:00, and both 3:30 actions fire and are dropped.
        c.StartClock(3, 29, 50);
        Frames(10);
        Assert.Equal(new[] { "a", "b" }, fired);
        Assert.Equal(0, c.ActionCount);
        Assert.Equal((3, 30, 0), (c.Hour, c.Minute, c.Second));
        // 3:30 gives an hour angle of 3.5 × 30 = 105 and a minute angle of 30 × 6 = 180.
        Assert.Equal((105f, 180f, 0f), (c.HourRotation, c.MinuteRotation, c.SecondRotation));
        c.Disable();
        // While disabled the clock does not advance, so five frames leave the second at 0; after
        // Enable, five frames give 5.
        Frames(5);
        Assert.Equal(0, c.Second);
        c.Enable();
        Frames(5);
        Assert.Equal(5, c.Second);
    }

    [Fact]
    public void ClockRollsOverAtMidnightAndFiresAnActionThenRemovesIt()
    {
        var c = Add<Clock>();
        var log = new List<string>();
        var a = new ClockAction("midnight", 0, 0, 0);
        c.OnActionCalled += (s, x) => log.Add("called " + c.TimeInSeconds);
        c.OnActionRemoved += (s, x) => log.Add("removed");
        c.AddAction(a);
        c.Speed = 30;
        // Two seconds before midnight: one frame reaches 23:59:59, and the next crosses to 0,
        // where the action fires.
        c.StartClock(23, 59, 58);
        Frames(1);
        Assert.Equal((23, 59, 59), (c.Hour, c.Minute, c.Second));
        Frames(2);
        // The action fires with TimeInSeconds at 0, and it is removed afterwards, in that order.
        // One more frame leaves the time at 1.
        Assert.Equal(new[] { "called 0", "removed" }, log);
        Assert.Equal(1, c.TimeInSeconds);
    }

    [Fact]
    public void AnalogueAndDigitalClocksShowTheirClock()
    {
        var go = new GameObject("clock");
        // The object is inactive while the display components are added and given their labels and
        // hands, so they are wired when they activate.
        go.SetActive(false);
        var c = go.AddComponent<Clock>();
        var d = go.AddComponent<NGUIDigitalClock>();
        var a = go.AddComponent<NGUIAnalogueClock>();
        d.hourLabel = Add<UILabel>(); d.minuteLabel = Add<UILabel>(); d.secondLabel = Add<UILabel>();
        a.hourHand = new GameObject("h"); a.minuteHand = new GameObject("m");
        go.SetActive(true);
        c.Speed = 30;
        c.StartClock(9, 4, 59);
        // One frame carries 9:04:59 to 9:05:00. The clock is then paused and one more frame runs,
        // so the displays refresh while the time stays put.
        Frames(1);
        c.PauseClock();
        Frames(1);
        // Each field is padded to two digits.
        Assert.Equal("09:05:00", d.hourLabel.text + ":" + d.minuteLabel.text + ":" + d.secondLabel.text);
        // 87.5 is 360 − 272.5, and 272.5 is 9 × 30 + 5 × 0.5. The minute hand's 330 is 360 − 5 ×
        // 6. Both hands show the clock's angles turned the opposite way.
        Assert.Equal(87.5f, a.hourHand.transform.localRotation.eulerAngles.z, 2);
        Assert.Equal(330f, a.minuteHand.transform.localRotation.eulerAngles.z, 2);
    }

    [Fact]
    public void NGUITimerAndNGUICountdownWriteTheirTimeOnTheirLabel()
    {
        var timer = Add<Timer>();
        var countdown = Add<Countdown>();
        var a = new GameObject("a");
        var b = new GameObject("b");
        // Both hosts stay inactive while Set fills in their private timer fields through
        // reflection, so the label components find their timers when they activate.
        a.SetActive(false); b.SetActive(false);
        Set(a.AddComponent<NGUITimer>(), "timer", timer);
        Set(b.AddComponent<NGUICountdown>(), "countdown", countdown);
        a.GetComponent<NGUITimer>().decimalPlaces = 1;
        a.SetActive(true); b.SetActive(true);
        countdown.startTime = 10;
        timer.StartTimer(1f);
        countdown.StartTimer(1f);
        Engine.Run(1.1f);
        // The timer shows one decimal place as set; the countdown, counting down from 10, shows 9
        // with no decimals after 1.1 s.
        Assert.Equal("1.0", a.GetComponent<UILabel>().text);
        Assert.Equal("9", b.GetComponent<UILabel>().text);
        // Once destroyed, they no longer write on the labels that outlive them.
        UnityEngine.Object.Destroy(a.GetComponent<NGUITimer>());
        UnityEngine.Object.Destroy(b.GetComponent<NGUICountdown>());
        Engine.Run(1.1f);
        Assert.Equal(("1.0", "9"), (a.GetComponent<UILabel>().text, b.GetComponent<UILabel>().text));
    }

    [Fact]
    public void TypeWritterTypesACharacterATickAndReportsCompletion()
    {
        var w = Add<TypeWritter>();
        var texts = new List<string>();
        bool done = false;
        w.OnUpdateText += (s, t) => texts.Add(t);
        w.OnComplete += s => done = true;
        // One character is added per 0.1 s tick, so three ticks build "a", "ab" and "abc" well
        // within the 1 s run.
        w.Run("abc", 0.1f);
        Engine.Run(1);
        Assert.Equal(new[] { "a", "ab", "abc" }, texts);
        Assert.True(done);
        Assert.False(w.Running);
    }

    [Fact]
    public void GameObjectPoolParentsResetsAndRecyclesItsCopies()
    {
        var parent = new GameObject("parent");
        parent.layer = 5;
        var original = new GameObject("tile");
        new GameObject("child").transform.parent = original.transform;
        original.transform.localPosition = new Vector3(3, 4, 5);
        // The pool is built with 2 copies in advance, so one Get leaves a Count of 1.
        IPool<GameObject> pool = new GameObjectPool(parent, original, true, 2);
        var go = pool.Get();
        Assert.True(go.activeSelf);
        Assert.Same(parent.transform, go.transform.parent);
        // The original sits at (3, 4, 5) but the copy comes back at the zero local position under
        // the pool's parent.
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        // The parent's layer 5 is applied to the copy and to each of its descendants, inactive
        // ones included.
        Assert.All(go.GetComponentsInChildren<Transform>(true), t => Assert.Equal(5, t.gameObject.layer));
        Assert.Equal(1, pool.Count);
        pool.Return(go);
        Assert.False(go.activeSelf);
        var all = new GameObject[2];
        // After the Return, both copies are in the pool again, so the 2-slot array holds the
        // returned one.
        pool.CopyTo(all);
        Assert.Contains(go, all);
    }

    [Fact]
    public void PoolsGrowWhenEmptyAndSwitchWhatTheyHoldOnAndOff()
    {
        // The pool starts with one Timer, so the second Get must grow it. Returning one copy
        // leaves a Count of 1.
        IPool<Timer> timers = new MonoBehaviourPool<Timer>(new GameObject("host"), 1);
        var a = timers.Get();
        var b = timers.Get();
        Assert.True(a.enabled && b.enabled);
        Assert.NotSame(a, b);
        timers.Return(a);
        Assert.False(a.enabled);
        Assert.Equal(1, timers.Count);
        // An empty pool built from a factory: Get calls the factory, and of the two callbacks, the
        // one that activates is the one applied on Get.
        IPool<GameObject> made = new GenericPool<GameObject>(() => new GameObject("made"), 0, null, g => g.SetActive(false), g => g.SetActive(true));
        var go = made.Get();
        Assert.Equal("made", go.name);
        Assert.True(go.activeSelf);
    }

    [Fact]
    public void ObjectXMLSerializerSavesADocumentAndLoadsItFromAStream()
    {
        var path = Path.GetTempFileName();
        ObjectXMLSerializer<Sample>.Save(new Sample { name = "n", values = new[] { 1, 2 } }, path, ObjectXMLSerializer<Sample>.SerializedFormat.Document);
        // The Document format writes readable XML, so the element for the name field can be found
        // as text.
        Assert.Contains("<name>n</name>", File.ReadAllText(path));
        using (var s = File.OpenRead(path))
            Assert.Equal(new[] { 1, 2 }, ObjectXMLSerializer<Sample>.Load(s).values);
        using (var s = File.OpenRead(path))
            Assert.Equal("n", ((Sample)ObjectXMLSerializerNoTemplates.Load(s, typeof(Sample))).name);
    }

    [Fact]
    public void BothSerializersSaveAndLoadBothFormats()
    {
        // Each pass writes both serializers to the same temporary file, once in the binary format
        // and once in the document format, so each must overwrite what the other wrote.
        foreach (var binary in new[] { true, false })
        {
            var path = Path.GetTempFileName();
            ObjectXMLSerializer<Sample>.Save(new Sample { name = "a" }, path, binary ? ObjectXMLSerializer<Sample>.SerializedFormat.Binary : ObjectXMLSerializer<Sample>.SerializedFormat.Document);
            Assert.Equal("a", ObjectXMLSerializer<Sample>.Load(path, binary ? ObjectXMLSerializer<Sample>.SerializedFormat.Binary : ObjectXMLSerializer<Sample>.SerializedFormat.Document).name);
            var format = binary ? ObjectXMLSerializerNoTemplates.SerializedFormat.Binary : ObjectXMLSerializerNoTemplates.SerializedFormat.Document;
            ObjectXMLSerializerNoTemplates.Save(new Sample { name = "b" }, path, typeof(Sample), format);
            Assert.Equal("b", ((Sample)ObjectXMLSerializerNoTemplates.Load(path, typeof(Sample), format)).name);
        }
        // A binary file that holds another type is refused before any of it is made.
        var other = Path.GetTempFileName();
        // Saved with no format given; the loads below expect it to be refused as the wrong type.
        ObjectXMLSerializer<List<string>>.Save(new List<string> { "x" }, other);
        Assert.Throws<SerializationException>(() => ObjectXMLSerializer<Sample>.Load(other));
        Assert.Throws<SerializationException>(() => ObjectXMLSerializerNoTemplates.Load(other, typeof(Sample), ObjectXMLSerializerNoTemplates.SerializedFormat.Binary));
    }

    [Fact]
    public void DownloadsHandOnADocumentFromALoopbackUrlAndATextureFromAFile()
    {
        // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint to build
        // the URL.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task.Run(() =>
        {
            using var s = server.AcceptTcpClient().GetStream();
            // Waits for at least part of the request before replying, so the reply does not come
            // before the client has sent anything.
            s.ReadAtLeast(new byte[4096], 16);
            // Content-Length 8 matches the eight bytes of "<a>1</a>", and Connection: close ends
            // the exchange after the single response.
            s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 8\r\nConnection: close\r\n\r\n<a>1</a>"));
        });
        var png = new byte[24];
        // In the PNG layout, the signature carries "PNG" at bytes 1 to 3, and bytes 16–19 and
        // 20–23 are the big-endian width and height. Setting the last byte of each gives a 4 × 2
        // image.
        Encoding.ASCII.GetBytes("PNG").CopyTo(png, 1);
        png[19] = 4; png[23] = 2;
        var file = Path.GetTempFileName();
        File.WriteAllBytes(file, png);
        var x = new XmlDownload("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/a.xml");
        var t = new TextureDownload(file, Download.PriorityType.High);
        XmlDocument doc = null;
        Texture2D tex = null;
        x.OnXmlCompleted += (s, d) => doc = d;
        t.OnTextureCompleted += (s, d) => tex = d;
        // The Timer serves only as a MonoBehaviour on which to run the two download coroutines.
        var host = Add<Timer>();
        host.StartCoroutine(x.Load());
        host.StartCoroutine(t.Load());
        // The socket and file reads finish outside the frame loop, so the test polls with Until
        // rather than a fixed number of frames.
        Until(() => doc != null && tex != null);
        server.Stop();
        Assert.Equal("1", doc.DocumentElement.InnerText);
        Assert.Equal((4, 2), (tex.width, tex.height));
    }

    [Fact]
    public void ADownloadOfAMissingFileLogsItsErrorAndCompletesNothing()
    {
        var error = Console.Error;
        var log = new StringWriter();
        // Console.Error is redirected to capture the logged error; the finally block restores it
        // even if an assertion fails.
        Console.SetError(log);
        try
        {
            var x = new XmlDownload("/no/such/file.xml");
            bool done = false;
            x.OnXmlCompleted += (s, d) => done = true;
            Add<Timer>().StartCoroutine(x.Load());
            Until(() => log.ToString().Length > 0);
            // One extra frame after the error shows up gives a late completion the chance to fire,
            // so the assertion that nothing completed means something.
            Engine.Frame();
            Assert.StartsWith("Error: Download of /no/such/file.xml failed", log.ToString());
            Assert.False(done);
        }
        finally { Console.SetError(error); }
    }

    [Fact]
    public void RangeMapsLimitsAndLoopsValuesWithInertia()
    {
        var r = new Range(0, 10);
        // Lerp(0.25) over 0 to 10 gives 2.5; InverseLerp(5) gives 0.5.
        Assert.Equal((2.5f, 0.5f), (r.Lerp(0.25f), r.InverseLerp(5)));
        // The maximum is excluded: 5 is inside but 10 is not.
        Assert.Equal((true, false), (r.Contains(5), r.Contains(10)));
        var i = r.Intersection(new Range(5, 20));
        Assert.Equal((5f, 10f), (i.min, i.max));
        // The overlap of 5 to 10 is 5 long and the combined span of 0 to 20 is 20 long, so 5 / 20
        // = 0.25.
        Assert.Equal(0.25f, r.Similarity(new Range(5, 20)));
        // Limit clamps 12 to 10, while LimitLoop wraps by the width of 10: 12 becomes 2 and −2
        // becomes 8.
        Assert.Equal((10f, 2f, 8f), (r.Limit(12), r.LimitLoop(12), r.LimitLoop(-2)));
        var n = new Inertia3D();
        n.x.value = 9; n.x.target = 11;
        n.y.value = 1; n.y.target = -1;
        new Range3D(r, r, r).LimitLoop(n);
        // The target decides the wrap, and the value moves by the same amount to keep its offset.
        // x's target of 11 wraps to 1 and its value goes from 9 to −1; y's target of −1 wraps to 9
        // and its value goes from 1 to 11.
        Assert.Equal((-1f, 1f, 11f, 9f), (n.x.value, n.x.target, n.y.value, n.y.target));
    }

    [Fact]
    public void DisjointRangesHaveAnEmptyIntersectionAndNoSimilarity()
    {
        var r = new Range(0, 1);
        var i = r.Intersection(new Range(2, 3));
        // With no overlap, the intersection comes back as the zero range rather than an inverted
        // one.
        Assert.Equal((0f, 0f), (i.min, i.max));
        Assert.Equal(0f, r.Similarity(new Range(2, 3)));
    }

    [Fact]
    public void PluralFormatProviderPicksTheSingularOnlyForOne()
    {
        // Zero takes the plural; only 1 gets the form before the semicolon.
        Assert.Equal("1 star, 2 stars, 0 stars", string.Format(new PluralFormatProvider(), "{0:star;stars}, {1:star;stars}, {2:star;stars}", 1, 2, 0));
        // Items without a singular;plural format, such as the name and the 7, are written as
        // usual.
        Assert.Equal("Ann 7: 2 stars", string.Format(new PluralFormatProvider(), "{0} {1}: {2:star;stars}", "Ann", 7, 2));
    }

    [Fact]
    public void ShowableFadesInAndOutAndSwitchesItsCollider()
    {
        var s = Add<Showable>();
        var c = s.gameObject.AddComponent<BoxCollider>();
        var w = s.gameObject.AddComponent<UISprite>();
        s.Hide();
        // Hide switches off the object, its collider and IsVisible at once, with no fade.
        Assert.Equal((false, false, false), (s.gameObject.activeSelf, c.enabled, s.IsVisible));
        s.Show();
        Engine.Run(0.5f);
        // Halfway through the fade, alpha is expected in a middle band rather than at an exact
        // value, so frame timing does not matter; by 1.1 s it is fully 1.
        Assert.InRange(w.alpha, 0.3f, 0.7f);
        Assert.True(c.enabled);
        Engine.Run(0.6f);
        Assert.Equal(1f, w.alpha);
    }

    static NGUIBillboard Billboard()
    {
        Add<Camera>("camera");
        var go = new GameObject("billboard");
        // Kept inactive until its target is set, so the billboard never runs without one. The
        // target at z = 10 is in front of the camera.
        go.SetActive(false);
        var b = go.AddComponent<NGUIBillboard>();
        go.AddComponent<UISprite>();
        b.target = new GameObject("target").transform;
        b.target.position = new Vector3(0, 0, 10);
        go.SetActive(true);
        return b;
    }

    [Fact]
    public void NGUIBillboardShowsOverItsTargetAndHidesWhenItLeavesTheScreen()
    {
        var b = Billboard();
        bool? seen = null;
        b.OnVisibilityChanged += (s, v) => seen = v;
        Engine.Run(0.2f);
        Assert.True(b.Visible && b.GetComponent<UISprite>().enabled && seen == true);
        // Moving the target behind the camera, to z = −10, must hide the sprite and raise the
        // event with false.
        b.target.position = new Vector3(0, 0, -10);
        Engine.Run(0.2f);
        Assert.False(b.Visible || b.GetComponent<UISprite>().enabled || seen != false);
    }

    [Fact]
    public void NGUIBillboardHidesWhenBlockedOrOutOfRangeAndScalesWithDistance()
    {
        var b = Billboard();
        var wall = Add<BoxCollider>("wall");
        // The wall at z = 5 stands between the camera and the target at z = 10.
        wall.transform.position = new Vector3(0, 0, 5);
        Engine.Run(0.2f);
        Assert.False(b.Visible);
        b.ignoreColliders.Add(wall);
        Engine.Run(0.2f);
        Assert.True(b.Visible);
        // With the target 10 away, a maximum of 5 puts it out of range; raising the maximum to 20
        // puts it back in.
        b.minimumDistance = 1; b.maximumDistance = 5;
        Engine.Run(0.2f);
        Assert.False(b.Visible);
        b.maximumDistance = 20;
        Engine.Run(0.2f);
        Assert.True(b.Visible);
        // 10/19 matches (maximum 20 − distance 10) / (maximum 20 − minimum 1).
        Assert.Equal(10f / 19f, b.transform.localScale.x, 3);
        // With checks off, it shows again when it is enabled again.
        b.checkVisibility = false;
        b.gameObject.SetActive(false);
        b.gameObject.SetActive(true);
        // Asserted without running a frame: becoming active again is enough to show it.
        Assert.True(b.Visible && b.GetComponent<UISprite>().enabled);
    }

    static (UISprite, UISprite) Draggable()
    {
        Add<Camera>("camera");
        var cursor = Add<NGUICursor>("cursor");
        var s = Add<UISprite>("item");
        s.atlas = Add<UIAtlas>("atlas");
        s.spriteName = "gem";
        // The Probe on the dragged item records the drop messages it is sent.
        s.gameObject.AddComponent<Probe>();
        // One frame lets the camera, cursor and sprite start before the drag begins.
        Engine.Frame();
        return (s, cursor.GetComponent<UISprite>());
    }

    static void Release()
    {
        // A press and a release in two frames make one click; the drop is reported on the release.
        Input.SetMouseButton(0, true);
        Engine.Frame();
        Input.SetMouseButton(0, false);
        Engine.Frame();
    }

    [Fact]
    public void NGUICursorDragsASpriteCopyAndReportsADropOnACollider()
    {
        var (s, cursor) = Draggable();
        Add<BoxCollider>("slot").transform.position = new Vector3(0, 0, 10);
        NGUICursor.Set(s.gameObject, s, true);
        // The cursor takes the sprite's name and shows itself, while the source sprite is hidden
        // during the drag.
        Assert.Equal(("gem", true, false), (cursor.spriteName, cursor.enabled, s.enabled));
        Input.SetMousePosition(new Vector3(512, 384, 0));
        Release();
        Assert.Equal(new[] { "hit slot" }, Probe.Log);
        Assert.True(s.enabled);
        // After the drop, the source sprite shows again and the cursor lets go of its atlas.
        Assert.Null(cursor.atlas);
    }

    [Fact]
    public void NGUICursorReportsADropOnNothingAndIgnoresASecondDrag()
    {
        var (s, cursor) = Draggable();
        NGUICursor.Set(s.gameObject, s, false, 1);
        var other = Add<UISprite>("other");
        other.spriteName = "rock";
        NGUICursor.Set(other.gameObject, other);
        // The second Set comes while the first drag is still going on, so the cursor keeps "gem".
        Assert.Equal("gem", cursor.spriteName);
        Release();
        // A release while the cursor moves back reports nothing more.
        Release();
        // One second lets the cursor finish whatever it runs after the drop before the log is
        // checked for a single "no hit".
        Engine.Run(1);
        Assert.Equal(new[] { "no hit" }, Probe.Log);
        Assert.Null(cursor.atlas);
    }

    [Fact]
    public void NGUIEventProxyForwardsWhatItIsSetToAndRaisesItsEvents()
    {
        var p = Add<NGUIEventProxy>();
        // Gets a BoxCollider so the proxy's object can receive the simulated click.
        p.gameObject.AddComponent<BoxCollider>();
        p.target = new GameObject("target");
        p.target.AddComponent<Probe>();
        p.onClick = true;
        var got = new List<string>();
        p.OnPressEvent += b => got.Add("press " + b);
        p.OnClickEvent += () => got.Add("click");
        UICamera.Click(p.gameObject);
        // One click raises press true, press false and then click, in that order. Only onClick is
        // forwarded, so the target's Probe logs just "click".
        Assert.Equal(new[] { "press True", "press False", "click" }, got);
        Assert.Equal(new[] { "click" }, Probe.Log);
    }

    [Fact]
    public void MovieClipAnimationPropertyAndPixelPerfectCorrectionDriveTheirWidgets()
    {
        var go = new GameObject("clip");
        // Kept inactive while the movie clip and animation property are added and set up, so they
        // take effect from their first frame.
        go.SetActive(false);
        var tex = go.AddComponent<UITexture>();
        var clip = go.AddComponent<NGUIMovieClip>();
        clip.textures = new[] { new Texture2D(4, 4), new Texture2D(8, 2) };
        var prop = go.AddComponent<NGUIAnimationProperty>();
        prop.propertyName = "alpha";
        prop.value = 0.25f;
        go.SetActive(true);
        Engine.Frame();
        // The first frame shows texture 0, whose width is 4, and writes the alpha property's 0.25
        // into the UITexture.
        Assert.Equal((4, 0.25f), (tex.width, tex.alpha));
        clip.index = 1;
        Engine.Frame();
        // Switching to index 1 gives the widget the 8 × 2 size of the second texture.
        Assert.Equal((8, 2), (tex.width, tex.height));
        var fixedTex = Add<UITexture>();
        fixedTex.mainTexture = new Texture2D(16, 16);
        fixedTex.gameObject.AddComponent<PixelPerfectCorrection>();
        Engine.Frame();
        // Pixel-perfect correction sizes the widget to its 16 × 16 texture.
        Assert.Equal(16, fixedTex.width);
    }

    [Fact]
    public void StretchColliderAndStretchLabelLineWidthFitTheScreen()
    {
        var root = Add<UIRoot>("root");
        var go = new GameObject("stretch");
        go.transform.parent = root.transform;
        var sc = go.AddComponent<StretchCollider>();
        sc.relativeSize = new Vector2(0.5f, 1);
        sc.offsetSize = new Vector2(10, 0);
        go.AddComponent<StretchLabelLineWidth>().style = StretchLabelLineWidth.Style.Horizontal;
        Screen.SetResolution(1280, 720, false);
        Engine.Frame();
        // At 1280 × 720, the collider is 0.5 × 1280 + 10 = 650 wide and 1 × 720 tall, and the
        // label line is the full 1280 wide.
        Assert.Equal((650f, 720f, 1280), (go.GetComponent<BoxCollider>().size.x, go.GetComponent<BoxCollider>().size.y, go.GetComponent<UILabel>().width));
        root.scalingStyle = UIRoot.Scaling.FixedSize;
        root.manualHeight = 360;
        Engine.Frame();
        // With a fixed height of 360 the UI scale is halved: 0.5 × 640 + 10 = 330, a height of 360
        // and a line width of 640.
        Assert.Equal((330f, 360f, 640), (go.GetComponent<BoxCollider>().size.x, go.GetComponent<BoxCollider>().size.y, go.GetComponent<UILabel>().width));
    }

    [Fact]
    public void ALabelShrinksToFitItsLongestWordAndAnAtlasFindsItsSprites()
    {
        var l = Add<UILabel>();
        l.bitmapFont = Add<UIFont>();
        l.fontSize = 10;
        l.width = 100;
        l.overflowMethod = UILabel.Overflow.ClampContent;
        // Only the longest word, "abcdefghijkl", has to fit on a line, not the whole string.
        l.ShrinkToFitMultipleLines("a abcdefghijkl");
        Assert.Equal(0.5f, l.transform.localScale.x);
        var atlas = Add<UIAtlas>();
        atlas.spriteList.Add(new UISpriteData { name = "Icons/pause" });
        Assert.True(atlas.ContainsSprite("Icons/pause"));
        // Sprite lookup is case-sensitive.
        Assert.False(atlas.ContainsSprite("icons/pause"));
    }

    [Fact]
    public void ActivateOnAwakeSetsItsTargetsActiveStateOnAwake()
    {
        var a = new GameObject("a");
        a.SetActive(false);
        var go = new GameObject("activator");
        // The activator is inactive until its private targets field is set, so its Awake runs with
        // the targets in place.
        go.SetActive(false);
        Set(go.AddComponent<ActivateOnAwake>(), "targets", new[] { a });
        go.SetActive(true);
        Assert.True(a.activeSelf);
    }

    [Fact]
    public void LevelLoaderReportsInitProgressAndCompletionOnce()
    {
        var l = LevelLoader.Instance;
        var log = new List<string>();
        // One frame lets the singleton start before its events are subscribed.
        Engine.Frame();
        l.OnInit += () => log.Add("init");
        l.OnProgress += p => log.Add("progress " + p);
        l.OnLoadCompleted += () => log.Add("done");
        l.LoadLevelAsync("menu");
        Frames(2);
        // Two frames are enough for the load to report init, 100 percent progress and completion,
        // each once.
        Assert.Equal(new[] { "init", "progress 100", "done" }, log);
        Assert.Equal("menu", Application.loadedLevelName);
        new GameObject().AddComponent<LevelLoader>();
        // A second LevelLoader does not replace the existing instance.
        Assert.Same(l, LevelLoader.Instance);
    }

    [Fact]
    public void TexturePackerAtlasPathsAndNamesAndTheCollectionCleanUp()
    {
        var a = new TexturePackerAtlas { name = "ui", sourcePath = "/p/Assets/Art", destPath = "Assets/Out/" };
        // The source path is cut down to where it starts at Assets. The absolute form joins
        // Application.dataPath with the rest after Assets, which keeps the doubled slash.
        Assert.Equal(("Assets/Art/", Application.dataPath + "//Art/", "Assets/Out/"), (a.GetSourcePath(true), a.GetSourcePath(), a.GetDestPath(true)));
        Assert.Equal("ui.png ui.txt ui.mat ui.prefab", string.Join(" ", a.GetTextureFileName(), a.GetDefinitionFileName(), a.GetMaterialFileName(), a.GetPrefabFileName()));
        var c = new TexturePackerAtlasCollection();
        c.AddAtlas(new TexturePackerAtlas { sourcePath = "Assets", destPath = "x/Assets/" });
        c.AddAtlas(a);
        // Of the two atlases, only a remains afterwards at index 0, so the check has dropped the
        // first one.
        c.CheckUnassignedAtlases();
        Assert.Same(a, c.GetAtlas(0));
        c.RemoveAtlas(a);
        Assert.Equal(0, c.Count);
    }

    [Fact]
    public void AnEffectControllerTweensItsSettingAndReportsWhereItRuns()
    {
        var bloom = Add<Bloom>();
        var c = Add<BloomEffectController>();
        Set(c, "bloom", bloom);
        Set(c, "distortedValue", 2f);
        Set(c, "runsInAndroid", false);
        // An amount of 0.25 times the distorted value of 2 tweens bloomIntensity to 0.5 within the
        // 0.6 s run.
        c.Apply(0.25f);
        Engine.Run(0.6f);
        Assert.Equal(0.5f, bloom.bloomIntensity);
        c.IsEnabled = false;
        Assert.False(bloom.enabled);
        Assert.True(c.AvailableOnMobile);
        // The same controller stops reporting itself as available on mobile once the platform is
        // Android, because runsInAndroid is false.
        Application.SetPlatform(RuntimePlatform.Android);
        Assert.False(c.AvailableOnMobile);
    }

    static float Applied<C, E>(string field, string setting) where C : ImageEffectController where E : Component
    {
        var e = Add<E>();
        var c = Add<C>();
        Set(c, field, e);
        Set(c, "distortedValue", 2f);
        c.Apply(0.25f);
        Engine.Run(0.6f);
        // Reads the effect's public setting through reflection, so a single helper can check each
        // controller and effect pair.
        return (float)typeof(E).GetField(setting).GetValue(e);
    }

    [Fact]
    public void EachEffectControllerMapsItsAmountToItsOwnSetting()
    {
        // Each controller gets 0.25 × 2, so every mapped setting should end at 0.5.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f }, new[] {
            Applied<ColorCorrectionEffectController, ColorCorrectionCurves>("colorCorrection", "saturation"),
            Applied<FisheyeEffectController, Fisheye>("fisheye", "strengthY"),
            Applied<SunShaftEffectController, SunShafts>("sunShafts", "sunShaftIntensity"),
            Applied<TwirlEffectController, TwirlEffect>("twirl", "angle"),
            Applied<VortexEffectController, VortexEffect>("vortex", "angle") });
        var tex = Add<UITexture>();
        var dark = Add<DarkEffectController>();
        Set(dark, "tex", tex);
        Set(dark, "distortedValue", 1f);
        dark.IsEnabled = true;
        // Enabling the dark controller first sets the texture to black.
        Assert.Equal(Color.black, tex.color);
        dark.Apply(0.5f);
        Engine.Run(0.6f);
        // With a distorted value of 1, Apply(0.5) tweens the color's green channel from 0 to 0.5.
        Assert.Equal(0.5f, tex.color.g);
    }
}
