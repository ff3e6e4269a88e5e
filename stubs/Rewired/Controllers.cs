// Stand-in for Rewired's controller types: keyboard, mouse, joysticks (with hardware guid and calibration map) and custom controllers.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2, Custom = 20 }

    public enum AxisSensitivityType { Multiplier = 0, Power = 1, Curve = 2 }

    public abstract class Controller
    {
        protected Controller(ControllerType type, int id, string name) { this.type = type; this.id = id; this.name = name; }
        public ControllerType type { get; }
        public int id { get; }
        public string name { get; }
        public bool isConnected { get; internal set; } = true;
        public bool enabled { get; set; } = true;
    }

    public abstract class ControllerWithAxes : Controller
    {
        protected ControllerWithAxes(ControllerType type, int id, string name, int axisCount) : base(type, id, name)
        {
            calibrationMap = new CalibrationMap(axisCount);
        }
        public CalibrationMap calibrationMap { get; }
    }

    public sealed class Keyboard : Controller
    {
        public Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard") { }
    }

    public sealed class Mouse : ControllerWithAxes
    {
        public Mouse() : base(ControllerType.Mouse, 0, "Mouse", 3) { }
    }

    public sealed class Joystick : ControllerWithAxes
    {
        public Joystick(int id, string name, Guid hardwareTypeGuid) : base(ControllerType.Joystick, id, name, 6)
        {
            this.hardwareTypeGuid = hardwareTypeGuid;
        }
        public Guid hardwareTypeGuid { get; }
    }

    public sealed class CustomController : ControllerWithAxes
    {
        public CustomController() : base(ControllerType.Custom, 0, "Custom Controller", 2) { }
    }

    public sealed class CalibrationMap
    {
        public CalibrationMap(int axisCount)
        {
            var axes = new List<AxisCalibration>();
            for (int i = 0; i < axisCount; i++) axes.Add(new AxisCalibration());
            Axes = axes;
        }
        public IList<AxisCalibration> Axes { get; }
    }

    public sealed class AxisCalibration
    {
        public AxisSensitivityType sensitivityType = AxisSensitivityType.Multiplier;
        public float sensitivity = 1f;
    }
}
