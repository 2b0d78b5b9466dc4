// Replacement for XInputDotNetPure's classes that the vendored GamePad.cs calls (XInputDotNet is not
// to be had here): the player index, the pad state and the native imports. The pads are a device
// stand-in: the native calls answer "not connected" for a pad that no test's own call connected.
using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
    public enum PlayerIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3
    }

    public struct GamePadState
    {
        /// <summary>
        /// The native state record: a packet number, then the pad's buttons, triggers and sticks.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawState
        {
            public uint dwPacketNumber;
            public ushort wButtons;
            public byte bLeftTrigger;
            public byte bRightTrigger;
            public short sThumbLX;
            public short sThumbLY;
            public short sThumbRX;
            public short sThumbRY;
        }

        private readonly bool isConnected;
        private readonly RawState rawState;

        public GamePadState(bool isConnected, RawState rawState)
        {
            this.isConnected = isConnected;
            this.rawState = rawState;
        }

        public bool IsConnected
        {
            get { return isConnected; }
        }

        public uint PacketNumber
        {
            get { return rawState.dwPacketNumber; }
        }
    }

    /// <summary>
    /// A pad plugged into a player slot: its state and the motor speeds last sent to it.
    /// </summary>
    public class Pad
    {
        public GamePadState.RawState State;
        public float LeftMotor;
        public float RightMotor;
    }

    public static class Imports
    {
        private const uint ERROR_DEVICE_NOT_CONNECTED = 1167;

        /// <summary>
        /// The four player slots; an empty slot has no pad connected.
        /// </summary>
        public static readonly Pad[] Pads = new Pad[4];

        public static uint XInputGamePadGetState(uint playerIndex, IntPtr state)
        {
            Pad pad = playerIndex < Pads.Length ? Pads[playerIndex] : null;
            Marshal.StructureToPtr(pad == null ? new GamePadState.RawState() : pad.State, state, false);
            return pad == null ? ERROR_DEVICE_NOT_CONNECTED : 0;
        }

        public static void XInputGamePadSetState(uint playerIndex, float leftMotor, float rightMotor)
        {
            Pad pad = playerIndex < Pads.Length ? Pads[playerIndex] : null;
            if (pad != null)
            {
                pad.LeftMotor = leftMotor;
                pad.RightMotor = rightMotor;
            }
        }
    }
}
