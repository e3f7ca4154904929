/*
 * Drives the shared InputMgr through simulated frames and checks the events it reports, in order.
 * The constructor points all four handlers at Record, which writes each event as its code and
 * position into m_Events. Frame sets Unity's static time and input the way the player stub does,
 * then calls Run once. Finger wraps a single touch into such a frame with the mouse button
 * released. Each test sets Application.platform before its frames, and the expected events differ
 * by platform.
 */
using System.Collections.Generic;
using InputManager;
using UnityEngine;
using Xunit;

// InputMgr is one shared instance and Unity's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InputTests
{
    private List<string> m_Events = new List<string>();

    public InputTests()
    {
        // xUnit builds a new InputTests for each test, so m_Events starts empty each time and this
        // re-points the handlers that an earlier test may have replaced or set to null.
        InputMgr mgr = InputMgr.Instance();
        mgr.touchBegin = Record;
        mgr.touchMoved = Record;
        mgr.touchEnd = Record;
        mgr.touchLongPress = Record;
    }

    private void Record(TouchEventArgs e)
    {
        // Only a move adds " from lastX:lastY", so the expected strings show where a move started.
        string from = e.code == MSG_CODE.MSG_TOUCHMOVED ? " from " + e.lastX + ":" + e.lastY : "";
        m_Events.Add(e.code + " " + e.x + ":" + e.y + from);
    }

    private static void Frame(float fDelta, bool bHeld, float x, float y, params Touch[] touches)
    {
        Time.deltaTime = fDelta;
        Time.time += fDelta;
        Input.SetFrame(bHeld, x, y, touches);
        InputMgr.Instance().Run();
    }

    private static void Finger(float fDelta, TouchPhase phase, float x, float y, float dx = 0, float dy = 0)
    {
        Touch touch = new Touch();
        touch.phase = phase;
        touch.position.x = x;
        touch.position.y = y;
        touch.deltaPosition.x = dx;
        touch.deltaPosition.y = dy;
        Frame(fDelta, false, 0, 0, touch);
    }

    [Fact]
    public void DesktopMouseGivesBeginMoveLongPressAndEnd()
    {
        Application.platform = RuntimePlatform.WindowsPlayer;
        Frame(0.1f, true, 100, 200);
        Frame(0.1f, true, 103, 200);    // 3 px is a move
        Frame(0.5f, true, 104, 201);    // jitter; no long press once moved
        Frame(0.1f, false, 104, 201);
        Frame(0.1f, true, 50, 50);
        Frame(0.2f, true, 51, 50);      // jitter, held 0.2 s: nothing yet
        Frame(0.2f, true, 51, 50);      // still, held 0.4 s: long press
        Frame(0.2f, true, 51, 50);      // only one a press
        Frame(0.1f, false, 51, 50);

        Assert.Equal(new[] { "MSG_TOUCHBEGIN 100:200", "MSG_TOUCHMOVED 103:200 from 100:200", "MSG_TOUCHEND 104:201",
            "MSG_TOUCHBEGIN 50:50", "MSG_LONGPRESS 51:50", "MSG_TOUCHEND 51:50" }, m_Events);
    }

    [Fact]
    public void DesktopReleaseClearsThePressWithNoEndHandler()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        // With no end handler, the release must still clear the press: the second loop again gives
        // a begin and a long press, and no end appears in the list.
        InputMgr.Instance().touchEnd = null;
        for (int i = 0; i < 2; i++)
        {
            Frame(0.1f, true, 5, 5);
            Frame(0.4f, true, 5, 5);
            Frame(0.1f, false, 5, 5);
        }

        Assert.Equal(new[] { "MSG_TOUCHBEGIN 5:5", "MSG_LONGPRESS 5:5", "MSG_TOUCHBEGIN 5:5", "MSG_LONGPRESS 5:5" }, m_Events);
    }

    [Fact]
    public void MobileTouchesGiveEventsAndOtherPlatformsNone()
    {
        Vector2 moveDelta = new Vector2();
        // The lambda keeps the last move's deltaPos, which should carry the touch's own
        // deltaPosition of 5 and 2.
        InputMgr.Instance().touchMoved = e => { Record(e); moveDelta = e.deltaPos; };
        Application.platform = RuntimePlatform.Android;
        Finger(0.1f, TouchPhase.Began, 10, 20);
        Finger(0.1f, TouchPhase.Moved, 15, 22, 5, 2);
        Finger(0.4f, TouchPhase.Stationary, 15, 22);    // no long press after a move
        Finger(0.1f, TouchPhase.Ended, 15, 22);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Finger(0.1f, TouchPhase.Began, 30, 40);
        Finger(0.1f, TouchPhase.Stationary, 30, 40);    // a tap: no long press
        Finger(0.1f, TouchPhase.Ended, 30, 40);
        Finger(0.1f, TouchPhase.Began, 30, 40);
        Finger(0.4f, TouchPhase.Stationary, 30, 40);
        Finger(0.1f, TouchPhase.Stationary, 30, 40);
        Finger(0.1f, TouchPhase.Ended, 30, 40);
        // On PS3 neither the touch nor the mouse press adds an event, so the expected list ends
        // with the iPhone's end.
        Application.platform = RuntimePlatform.PS3;
        Finger(0.1f, TouchPhase.Began, 1, 1);
        Frame(0.1f, true, 1, 1);
        Frame(0.1f, false, 1, 1);

        Assert.Equal(new[] { "MSG_TOUCHBEGIN 10:20", "MSG_TOUCHMOVED 15:22 from 10:20", "MSG_TOUCHEND 15:22",
            "MSG_TOUCHBEGIN 30:40", "MSG_TOUCHEND 30:40", "MSG_TOUCHBEGIN 30:40", "MSG_LONGPRESS 30:40", "MSG_TOUCHEND 30:40" }, m_Events);
        Assert.Equal(5f, moveDelta.x);
        Assert.Equal(2f, moveDelta.y);
    }

    [Fact]
    public void EventDataGivesDeltaAndTimeSinceBegin()
    {
        TouchEventArgs moved = null;
        Vector2 delta = new Vector2();
        float fDeltaTime = 0;
        // GetDelta is 110-100 = 10 and 196-200 = -4. GetDeltaTime is the 0.5 s between the begin
        // frame and the move frame.
        InputMgr.Instance().touchMoved = e => { moved = e; delta = e.GetDelta(); fDeltaTime = e.GetDeltaTime(); };
        Application.platform = RuntimePlatform.WindowsPlayer;
        Frame(0.1f, true, 100, 200);
        Frame(0.5f, true, 110, 196);
        Frame(0.1f, false, 110, 196);

        Assert.Equal(10f, delta.x);
        Assert.Equal(-4f, delta.y);
        // The 3 is a precision in decimal places, because float sums of Time.time need not hit 0.5
        // exactly.
        Assert.Equal(0.5f, fDeltaTime, 3);
        // GetDelta is read again after the platform changes; on XBOX360 the same recorded event
        // gives 0 and 0.
        Application.platform = RuntimePlatform.XBOX360;
        Assert.Equal(0f, moved.GetDelta().x);
        Assert.Equal(0f, moved.GetDelta().y);
    }
}
