/*
 * Turns Unity's per-frame mouse or touch state into begin, move, long-press and end callbacks.
 * Input is polled, so Run has to be called once per frame, or press and release frames are missed.
 * Run picks the desktop or mobile path by platform. Both paths share the same touched, moved and
 * long-press flags, the last position and the start time. Each event fills one reused
 * TouchEventArgs and passes it to the matching delegate if one is assigned, so fields not written
 * for an event keep their earlier values.
 */
using UnityEngine;

namespace InputManager
{
    /// <summary>
    /// All four callbacks take the same argument object; its code field says which event it is.
    /// </summary>
    public delegate void TouchBeginHandler(TouchEventArgs e);
    public delegate void TouchMovedHandler(TouchEventArgs e);
    public delegate void TouchEndHandler(TouchEventArgs e);
    public delegate void TouchLongPressHandler(TouchEventArgs e);

    public sealed class InputMgr
    {
        /// <summary>
        /// These are plain delegate fields, so assigning replaces any handler and += adds one; a
        /// null field means that event is skipped.
        /// </summary>
        public TouchBeginHandler touchBegin;
        public TouchEndHandler touchEnd;
        public TouchMovedHandler touchMoved;
        public TouchLongPressHandler touchLongPress;

        /// <summary>
        /// Set on press and cleared on release; move and long-press handling on desktop runs only
        /// while it is true.
        /// </summary>
        private bool m_bTouched = false;
        /// <summary>
        /// Once true, no long press can fire for the rest of this press.
        /// </summary>
        private bool m_bMoved = false;
        /// <summary>
        /// Makes a long press fire at most once per press; cleared on release.
        /// </summary>
        private bool m_bLongPress = false;
        /// <summary>
        /// One instance reused for every event, so handlers must copy any values they need to keep.
        /// </summary>
        private TouchEventArgs m_EventArgs = new TouchEventArgs();

        private static InputMgr instance;
        /// <summary>
        /// Creates the manager on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static InputMgr Instance()
        {
            if (instance == null)
            {
                instance = new InputMgr();
            }
            return instance;

        }

        /// <summary>
        /// Pointer position from the previous frame, used to fill lastX/lastY and to detect motion.
        /// </summary>
        Vector2 m_vec2CurrentPos = new Vector2();

        /// <summary>
        /// Time.time at press, compared against the 0.3 second long-press threshold.
        /// </summary>
        float m_fTouchStartTime = 0f;
        public void Run()
        {
            // PS3 and XBOX360 do nothing, and platforms not listed here match no case and are
            // ignored.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    {
                        processInputWin32();
                    }
                    break;
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    {
                        processMobileTouchInput();
                    }
                    break;
                case RuntimePlatform.PS3:
                    {

                    }
                    break;
                case RuntimePlatform.XBOX360:
                    {

                    }
                    break;
            }
        }

        /**
         * PC端输入事件处理
         */
        void processInputWin32()
        {
            // True only in the frame the left button goes down; it resets m_bMoved but not
            // m_bLongPress, which is cleared on release.
            if (Input.GetMouseButtonDown(0))
            {
                m_bTouched = true;
                m_bMoved = false;
                m_fTouchStartTime = Time.time;
                m_vec2CurrentPos.x = Input.mousePosition.x;
                m_vec2CurrentPos.y = Input.mousePosition.y;
                m_EventArgs.code = MSG_CODE.MSG_TOUCHBEGIN;
                m_EventArgs.x = Input.mousePosition.x;
                m_EventArgs.y = Input.mousePosition.y;
                m_EventArgs.beginX = Input.mousePosition.x;
                m_EventArgs.beginY = Input.mousePosition.y;
                m_EventArgs.m_fBeginTime = Time.time;
                if (touchBegin != null)
                {
                    touchBegin(m_EventArgs);
                }
            }

            if (Input.GetMouseButton(0) && m_bTouched)
            {
                // The previous position is copied before it is overwritten, so GetDelta gives this
                // frame's motion.
                m_EventArgs.lastX = m_vec2CurrentPos.x;
                m_EventArgs.lastY = m_vec2CurrentPos.y;
                if (m_vec2CurrentPos.x != Input.mousePosition.x || m_vec2CurrentPos.y != Input.mousePosition.y)
                {
                    m_EventArgs.x = Input.mousePosition.x;
                    m_EventArgs.y = Input.mousePosition.y;
                    // Motion under 3 pixels on both axes counts as jitter and can still become a
                    // long press. For example, a move of 2 px in x and 1 px in y at 0.4 s after
                    // press, not moved before, fires a long press. A 3 px move in x instead fires
                    // touchMoved and blocks any long press for this press. Once a long press has
                    // fired, even small motion goes to the move branch.
                    if (Mathf.Abs(m_EventArgs.x - m_vec2CurrentPos.x) < 3 && Mathf.Abs(m_EventArgs.y - m_vec2CurrentPos.y) < 3 && !m_bLongPress)
                    {
                        if (Time.time - m_fTouchStartTime > 0.3f && !m_bMoved)//产生长按事件
                        {
                            m_EventArgs.x = Input.mousePosition.x;
                            m_EventArgs.y = Input.mousePosition.y;
                            m_EventArgs.code = MSG_CODE.MSG_LONGPRESS;
                            m_bMoved = false;
                            m_bLongPress = true;
                            if (touchLongPress != null)
                            {
                                touchLongPress(m_EventArgs);
                            }
                        }
                    }
                    else
                    {
                        m_bMoved = true;
                        m_EventArgs.code = MSG_CODE.MSG_TOUCHMOVED;
                        if (touchMoved != null)
                        {
                            touchMoved(m_EventArgs);
                        }
                    }
                }
                else
                {

                    // The pointer did not move this frame, so a hold of more than 0.3 seconds with
                    // no earlier move fires the single long press.
                    if (Time.time - m_fTouchStartTime > 0.3f && !m_bMoved && !m_bLongPress)
                    {
                        m_EventArgs.x = Input.mousePosition.x;
                        m_EventArgs.y = Input.mousePosition.y;
                        m_EventArgs.code = MSG_CODE.MSG_LONGPRESS;
                        m_bMoved = false;
                        m_bLongPress = true;
                        if (touchLongPress != null)
                        {
                            touchLongPress(m_EventArgs);
                        }
                    }
                }
                // Saved for the next frame's comparison.
                m_vec2CurrentPos.x = Input.mousePosition.x;
                m_vec2CurrentPos.y = Input.mousePosition.y;
            }
            // Release resets the state whether or not a touchEnd handler is registered.
            if (Input.GetMouseButtonUp(0))
            {
                // lastX/lastY and beginX/beginY keep their values from earlier events.
                m_EventArgs.code = MSG_CODE.MSG_TOUCHEND;
                m_EventArgs.x = Input.mousePosition.x;
                m_EventArgs.y = Input.mousePosition.y;
                m_vec2CurrentPos.x = Input.mousePosition.x;
                m_vec2CurrentPos.y = Input.mousePosition.y;
                m_bTouched = false;
                m_bMoved = false;
                m_bLongPress = false;
                if (touchEnd != null)
                {
                    touchEnd(m_EventArgs);
                }
            }
        }

        /**
         * Mobile(IOS/Android)端输入事件处理
         */
        void processMobileTouchInput()
        {
            // With no touches the shared state is left as it is until a later frame.
            if (Input.touchCount <= 0) return;

            int len = Input.touches.Length;

            // Every touch updates the same flags and last position, and touchId is the touch's
            // index in this frame's array.
            for (int i = 0; i < len; i++)
            {
                Touch touch = Input.touches[i];

                // A new touch resets all three flags, including the long press; the desktop path
                // resets that flag only on release.
                if (touch.phase == TouchPhase.Began)
                {
                    m_EventArgs.code = MSG_CODE.MSG_TOUCHBEGIN;
                    m_EventArgs.m_fBeginTime = Time.time;
                    m_fTouchStartTime = Time.time;
                    m_EventArgs.x = touch.position.x;
                    m_EventArgs.y = touch.position.y;
                    m_EventArgs.beginX = touch.position.x;
                    m_EventArgs.beginY = touch.position.y;
                    m_EventArgs.touchId = i;
                    m_bLongPress = false;
                    m_bMoved = false;
                    m_bTouched = true;
                    m_vec2CurrentPos.x = m_EventArgs.x;
                    m_vec2CurrentPos.y = m_EventArgs.y;

                    if (touchBegin != null)
                    {
                        touchBegin(m_EventArgs);
                    }
                }

                // deltaPos is filled only on this mobile path.
                if (touch.phase == TouchPhase.Moved && m_bTouched)
                {
                    m_EventArgs.code = MSG_CODE.MSG_TOUCHMOVED;
                    m_EventArgs.lastX = m_vec2CurrentPos.x;
                    m_EventArgs.lastY = m_vec2CurrentPos.y;
                    m_EventArgs.x = touch.position.x;
                    m_EventArgs.y = touch.position.y;
                    m_EventArgs.touchId = i;
                    m_EventArgs.deltaPos.x = touch.deltaPosition.x;
                    m_EventArgs.deltaPos.y = touch.deltaPosition.y;
                    m_bMoved = true;
                    if (touchMoved != null)
                    {
                        touchMoved(m_EventArgs);
                    }

                    // Updated after the handler runs, so the handler still sees the previous
                    // position in lastX/lastY.
                    m_vec2CurrentPos.x = m_EventArgs.x;
                    m_vec2CurrentPos.y = m_EventArgs.y;
                }

                // A stationary touch fires a long press once held more than 0.3 seconds, as on
                // desktop, unless the touch has already moved.
                if ((touch.phase == TouchPhase.Stationary && !m_bLongPress) && (!m_bMoved) && Time.time - m_fTouchStartTime > 0.3f)
                {
                    m_bLongPress = true;
                    m_EventArgs.code = MSG_CODE.MSG_LONGPRESS;
                    m_EventArgs.x = touch.position.x;
                    m_EventArgs.y = touch.position.y;
                    m_EventArgs.touchId = i;
                    if (touchLongPress != null)
                    {
                        touchLongPress(m_EventArgs);
                    }
                }

                // m_bMoved is not cleared here; the next Began resets it.
                if (touch.phase == TouchPhase.Ended)
                {
                    m_EventArgs.code = MSG_CODE.MSG_TOUCHEND;
                    m_EventArgs.x = touch.position.x;
                    m_EventArgs.y = touch.position.y;
                    m_EventArgs.touchId = i;
                    if (touchEnd != null)
                    {
                        touchEnd(m_EventArgs);
                    }

                    m_bLongPress = false;
                    m_bTouched = false;
                }
            }
        }
    }

}
