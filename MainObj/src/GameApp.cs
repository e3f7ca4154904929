/*
 * Base class for a game that hands lifecycle hooks to subclasses. On start it subscribes four
 * logging touch handlers to the input manager singleton, places the main camera on a circle around
 * the origin, and recursively logs every file under the data path. Each frame it polls input, then
 * advances the engine by the frame delta.
 */
using UnityEngine;
using Engine;
using MainObj;
using Engine.Manager;
using Engine.Render;
using System;

using System.Xml.Serialization;   
using System.IO;   

namespace MainObj
{
    public abstract class GameApp
    {
        private UnityEngine.Camera m_MainCamera = null;
        private float m_fAngle = 0.0f;
        private float m_fDistance = 3.0f;
        private IRenderObj m_RenderObj = null;

        public virtual void OnStart()
        {
            // Each call to OnStart adds another subscription, so a second call makes each touch
            // log twice.
            InputManager.InputMgr.Instance().touchBegin += TouchBeginHandler;
            InputManager.InputMgr.Instance().touchEnd += TouchEndHandler;
            InputManager.InputMgr.Instance().touchMoved += TouchMovedHandler;
            InputManager.InputMgr.Instance().touchLongPress += TouchLongPressHandler;
            m_MainCamera = Camera.main;
            // With the initial angle 0 and distance 3, the camera ends up at (0,0,3) looking at
            // the origin.
            CalcCamera(m_fAngle, m_fDistance);
            logFiles(Application.dataPath, "*.*");
        }

        void logFiles(string strPath, string strPattern)
        {
            if (strPath == null)
                return;

            // Files are logged before subdirectories are visited, giving a depth-first, pre-order
            // listing.
            string[] strFiles = System.IO.Directory.GetFiles(strPath, strPattern);
            foreach (string file in strFiles)
                UnityEngine.Debug.Log( file);

            // Only the subdirectory listing and the recursion are wrapped here. An exception from
            // GetFiles above still propagates to the caller.
            try
            {
                string[] strDirs = System.IO.Directory.GetDirectories(strPath);
                foreach (string thedir in strDirs)
                    logFiles(thedir, strPattern);
            }
            catch (Exception)
            {
 
            }
        }

        void TouchBeginHandler(InputManager.TouchEventArgs e)
        {
            // The code is joined straight to the X value with no separator.
            UnityEngine.Debug.Log(e.Code + e.PosX.ToString() + ":" + e.PosY.ToString());
        }

        void TouchEndHandler(InputManager.TouchEventArgs e)
        {
            UnityEngine.Debug.Log(e.Code + e.PosX.ToString() + ":" + e.PosY.ToString());
        }

        void TouchMovedHandler(InputManager.TouchEventArgs e)
        {
            UnityEngine.Debug.Log(e.Code + e.PosX.ToString() + ":" + e.PosY.ToString());
        }

        void TouchLongPressHandler(InputManager.TouchEventArgs e)
        {
            UnityEngine.Debug.Log(e.Code + e.PosX.ToString() + ":" + e.PosY.ToString());
        }

        public virtual void OnUpdate()
        {
            // Input runs first, so touch handlers fire before this frame's engine step.
            InputManager.InputMgr.Instance().Run();
            Engine.EngineX.Instance().Update(UnityEngine.Time.deltaTime);
        }

        public virtual void OnGUI()
        {
           
        }

        /// <summary>
        /// The angle is in radians. Sin gives x and Cos gives z on the y=0 plane, so angle π/2 with
        /// distance 3 yields (3,0,0). Nothing moves when Camera.main was null.
        /// </summary>
        private void CalcCamera(float fAngle, float fDistance)
        {
            if (m_MainCamera != null)
            {
                m_MainCamera.transform.position = new Vector3(UnityEngine.Mathf.Sin(fAngle) * fDistance, 0, UnityEngine.Mathf.Cos(fAngle) * fDistance);

                m_MainCamera.transform.LookAt(new Vector3(0, 0, 0), new Vector3(0, 1, 0));
            }
        }
    };

}
