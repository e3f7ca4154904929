/*
 * Defines the event codes and the argument object that InputMgr sends to its callbacks. An
 * instance holds the current, starting and previous positions, the touch index, the mobile delta
 * and the start time. GetDelta and GetDeltaTime work out frame motion and elapsed hold time from
 * these fields.
 */
using UnityEngine;

namespace InputManager
{
    public enum MSG_CODE
    {
        MSG_NULL = 0,
        MSG_TOUCHBEGIN = 1,
        MSG_TOUCHMOVED = 2,
        MSG_TOUCHEND = 3,
        MSG_LONGPRESS = 4
    };

    /// <summary>
    /// Public fields are written directly by InputMgr; the properties wrap only some of them.
    /// </summary>
    public class TouchEventArgs : System.EventArgs//传递鼠标/手指响应信息
    {
        public MSG_CODE code;
        public float x;
        public float y;
        public int touchId;
        public float beginX;
        public float beginY;
        public float lastX;
        public float lastY;
        public Vector2 deltaPos;
        /// <summary>
        /// Set by InputMgr when a press begins; before that it holds the construction time.
        /// </summary>
        public float m_fBeginTime;
        public TouchEventArgs()
        {
            code = MSG_CODE.MSG_NULL;
            x = 0;
            y = 0;
            touchId = 0;
            beginX = 0;
            beginY = 0;
            lastX = 0;
            lastY = 0;
            deltaPos = new Vector2();
            m_fBeginTime = Time.time;
        }
        public MSG_CODE Code
        {
            set { code = value; }
            get { return code; }
        }
        public float PosX
        {
            set { x = value; }
            get { return x; }
        }
        public float PosY
        {
            set { y = value; }
            get { return y; }
        }
        public int TouchId
        {
            set { touchId = value; }
            get { return touchId; }
        }

        /**
         * 获得上一次与现在位置偏差
	      */
        public Vector2 GetDelta()
        {
            Vector2 delta = new Vector2();
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    {
                        delta.x = x - lastX;
                        delta.y = y - lastY;
                    }
                    break;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    {
                        delta.x = x - lastX;
                        delta.y = y - lastY;
                    }
                    break;
            }
            return delta;
        }

        /// <summary>
        /// Seconds since m_fBeginTime; a begin at 2.0 read at 2.45 returns 0.45.
        /// </summary>
        public float GetDeltaTime()
        {
            return Time.time - m_fBeginTime;
        }
    }

}
