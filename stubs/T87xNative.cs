// Stand-in: the T87x thermal camera and its driver. No camera is attached to a build machine, so a
// connected camera is one block of its settings in memory from Module1's allocator. A serial number
// of 0 finds no camera; any other connects a camera with that serial, starting from its factory
// settings.
using System;
using Obbera.IRSoft.T87xCommunication;

namespace obbera.exp.com
{
    /// <summary>
    /// One connected camera's settings.
    /// </summary>
    public struct T87xIRSoft
    {
        public ulong SerialNumber;
        public float Emissivity;
        public float EmissivityUserDefined;
        public byte MeasurementRange;
        public ulong TimeAndDateUnix;
        public byte BackLightIntensity;
        public bool ShutdownEnabled;
        public byte ShutdownTime;
        public float ScaleBottom;
        public float ScaleTop;
        public float OptiScaleBottom;
        public float OptiScaleTop;
        public uint Restarts;
    }
}

namespace Obbera.IRSoft.T87xCommunication
{
    using obbera.exp.com;

    internal static unsafe class T87xNative
    {
        /// <summary>
        /// The settings a camera leaves the factory with.
        /// </summary>
        private static void FactorySettings(T87xIRSoft* camera)
        {
            camera->Emissivity = 0.95f;
            camera->EmissivityUserDefined = T87xGateway.UserDefinedEmissivityDefault;
            camera->MeasurementRange = 0;
            camera->TimeAndDateUnix = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            camera->BackLightIntensity = 3;
            camera->ShutdownEnabled = true;
            camera->ShutdownTime = 10;
            camera->ScaleBottom = -20f;
            camera->ScaleTop = 100f;
            camera->OptiScaleBottom = T87xGateway.OptiScaleOutsideMin;
            camera->OptiScaleTop = T87xGateway.OptiScaleOutsideMax;
        }

        /// <summary>
        /// The camera with this serial number, or null when there is none (serial 0).
        /// </summary>
        public static T87xIRSoft* Connect(ulong serialNumber)
        {
            if (serialNumber == 0)
            {
                return null;
            }
            var camera = (T87xIRSoft*)Module1.@new((uint)sizeof(T87xIRSoft));
            *camera = default;
            camera->SerialNumber = serialNumber;
            FactorySettings(camera);
            return camera;
        }

        public static void Disconnect(T87xIRSoft* camera)
        {
            Module1.delete(camera);
        }

        public static void SetScaleRange(T87xIRSoft* camera, float bottom, float top)
        {
            camera->ScaleBottom = bottom;
            camera->ScaleTop = top;
        }

        public static void SetOptiScaleRange(T87xIRSoft* camera, float bottom, float top)
        {
            camera->OptiScaleBottom = bottom;
            camera->OptiScaleTop = top;
        }

        public static void TriggerFactoryReset(T87xIRSoft* camera)
        {
            FactorySettings(camera);
        }

        /// <summary>
        /// The camera starts again with the settings it has.
        /// </summary>
        public static void RestartDevice(T87xIRSoft* camera)
        {
            camera->Restarts++;
        }

        public static ulong GetSerialNumber(T87xIRSoft* camera) => camera->SerialNumber;

        public static float GetEmissivity(T87xIRSoft* camera) => camera->Emissivity;

        public static float GetEmissivityUserDefined(T87xIRSoft* camera) => camera->EmissivityUserDefined;

        public static ushort GetCurrentMeasurementRange(T87xIRSoft* camera) => camera->MeasurementRange;

        public static void SetCurrentMeasurementRange(T87xIRSoft* camera, byte range) => camera->MeasurementRange = range;

        public static ulong GetTimeAndDateUnix(T87xIRSoft* camera) => camera->TimeAndDateUnix;

        public static void SetTimeAndDateUnix(T87xIRSoft* camera, ulong time) => camera->TimeAndDateUnix = time;

        public static ushort GetBackLightIntensity(T87xIRSoft* camera) => camera->BackLightIntensity;

        public static void SetBackLightIntensity(T87xIRSoft* camera, byte level) => camera->BackLightIntensity = level;

        public static bool IsShutdownEnabled(T87xIRSoft* camera) => camera->ShutdownEnabled;

        public static void SetShutdownEnabled(T87xIRSoft* camera, bool enabled) => camera->ShutdownEnabled = enabled;

        public static ushort GetShutdownTime(T87xIRSoft* camera) => camera->ShutdownTime;

        public static void SetShutdownTime(T87xIRSoft* camera, byte minutes) => camera->ShutdownTime = minutes;
    }
}
