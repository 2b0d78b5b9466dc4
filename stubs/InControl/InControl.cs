// Replacement for InControl's classes that the vendored InControl files and the game call
// (InControl is not to be had here): the input manager, devices and device managers, the logger and
// the binding types. Called members only. The Xbox One pad is a device stand-in: no pad is
// connected unless a test's own call connects one.
using System.Collections.Generic;

namespace InControl
{
    /// <summary>
    /// A device's controls as the game reads them: pressed or not, and the D-pad's axes.
    /// </summary>
    public class InputDevice
    {
        public bool DPadUp;
        public bool DPadDown;
        public bool DPadLeft;
        public bool DPadRight;
        public bool LeftStickUp;
        public bool LeftStickDown;
        public bool LeftStickLeft;
        public bool LeftStickRight;
        public bool Action1;
        public bool Action3;
        public float DPadX;
        public float DPadY;
    }

    /// <summary>
    /// The Xbox One pad in slot joystickId; its connection is the device stand-in's, set by
    /// SetConnected.
    /// </summary>
    public class XboxOneInputDevice : InputDevice
    {
        private static readonly HashSet<uint> connectedPads = new HashSet<uint>();
        private readonly uint joystickId;

        public XboxOneInputDevice(uint joystickId)
        {
            this.joystickId = joystickId;
        }

        public bool IsConnected
        {
            get { return connectedPads.Contains(joystickId); }
        }

        public static void SetConnected(uint joystickId, bool connected)
        {
            if (connected)
            {
                connectedPads.Add(joystickId);
            }
            else
            {
                connectedPads.Remove(joystickId);
            }
        }
    }

    public abstract class InputDeviceManager
    {
        protected List<InputDevice> devices = new List<InputDevice>();

        public abstract void Update(ulong updateTick, float deltaTime);

        public virtual void Destroy()
        {
        }
    }

    public static class InputManager
    {
        private static readonly InputDevice noDevice = new InputDevice();
        private static readonly List<InputDevice> attachedDevices = new List<InputDevice>();
        private static readonly List<InputDeviceManager> deviceManagers = new List<InputDeviceManager>();

        /// <summary>
        /// The device attached last, or one with nothing pressed when none is attached.
        /// </summary>
        public static InputDevice ActiveDevice
        {
            get { return attachedDevices.Count > 0 ? attachedDevices[attachedDevices.Count - 1] : noDevice; }
        }

        public static void AttachDevice(InputDevice inputDevice)
        {
            attachedDevices.Add(inputDevice);
        }

        public static void DetachDevice(InputDevice inputDevice)
        {
            attachedDevices.Remove(inputDevice);
        }

        public static void AddDeviceManager<T>() where T : InputDeviceManager, new()
        {
            deviceManagers.Add(new T());
        }
    }

    public static class Logger
    {
        public static void LogError(string text)
        {
            UnityEngine.Debug.LogError(text);
        }
    }

    public abstract class BindingSource
    {
    }

    public class BindingListenOptions
    {
    }
}
