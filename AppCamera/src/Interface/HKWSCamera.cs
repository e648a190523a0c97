/*
 * Implements ICamera for the camera type chosen by the factory's second name literal. Being
 * internal, it is reached from other assemblies through CamreaFactory as an ICamera. The three
 * state properties return ResultValue objects that belong to this instance.
 */
using System;

namespace AppCamera.Interface
{
    class HKWSCamera : ICamera
    {
        #region ICamera 成员

        public ResultValue PlayVido(System.Guid baseid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ResultValue StopVido(System.Guid baseid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ResultValue LoadBase(System.Guid baseid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ResultValue LoginBase(System.Guid baseid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ResultValue CloseBase(System.Guid baseid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ResultValue CaptureBase(System.Guid baseid, CaptureType capturetype)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ResultValue VideotapeBase(System.Guid baseid)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Assigned only here, so each read of InitializeState yields the same instance. Changes
        /// made through its IsOK or Result setters persist for this camera and are visible to every
        /// caller.
        /// </summary>
        private ResultValue m_InitializeState = new ResultValue();
        public ResultValue InitializeState
        {
            get { return m_InitializeState; }
        }

        /// <summary>
        /// It starts with IsOK false and an empty Result, since no code here updates it.
        /// </summary>
        private ResultValue m_LandState = new ResultValue();
        public ResultValue LandState
        {
            get { return m_LandState; }
        }

        /// <summary>
        /// PlayControl and PlayControlType have no setter, so they remain null and the enum's zero
        /// value on this object.
        /// </summary>
        private ResultValue m_PlayState = new ResultValue();
        public ResultValue PlayState
        {
            get { return m_PlayState; }
        }
        #endregion
    }
}
