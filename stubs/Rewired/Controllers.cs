// Stand-in for Rewired's controller types: keyboard, mouse, joysticks (with hardware guid and calibration map) and custom controllers.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2, Custom = 20 }

    public enum AxisSensitivityType { Multiplier = 0, Curve = 2 }

    public abstract class Controller
    {
        protected Controller(ControllerType type) { this.type = type; }
        public ControllerType type { get; }
    }

    public abstract class ControllerWithAxes : Controller
    {
        protected ControllerWithAxes(ControllerType type, int axisCount) : base(type)
        {
            calibrationMap = new CalibrationMap(axisCount);
        }
        public CalibrationMap calibrationMap { get; }
    }

    public sealed class Keyboard : Controller
    {
        public Keyboard() : base(ControllerType.Keyboard) { }
    }

    public sealed class Mouse : ControllerWithAxes
    {
        public Mouse() : base(ControllerType.Mouse, 3) { }
    }

    public sealed class Joystick : ControllerWithAxes
    {
        public Joystick(Guid hardwareTypeGuid) : base(ControllerType.Joystick, 6)
        {
            this.hardwareTypeGuid = hardwareTypeGuid;
        }
        public Guid hardwareTypeGuid { get; }
    }

    public sealed class CustomController : ControllerWithAxes
    {
        public CustomController() : base(ControllerType.Custom, 2) { }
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

    /// <summary>
    /// Only the sensitivity settings are kept; the real AxisCalibration also holds dead zone,
    /// inversion and range values.
    /// </summary>
    public sealed class AxisCalibration
    {
        public AxisSensitivityType sensitivityType = AxisSensitivityType.Multiplier;
        public float sensitivity = 1f;
    }
}
