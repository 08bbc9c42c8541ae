/*
 * Tests T87xGateway through its public surface. A gateway built with a nonzero serial reports a
 * connection, that serial and default emissivities, and it reads back each setting as written.
 * restartDevice keeps the settings, while triggerFactoryReset brings them back to the values read
 * before any write. A gateway built with serial 0 accepts every write and command without
 * throwing, yet reports zero for everything. Dispose can be called twice and leaves the gateway
 * disconnected.
 */
using Obbera.IRSoft.T87xCommunication;
using Xunit;

namespace Obbera.Tests
{
    public class T87xGatewayTests
    {
        [Fact]
        public void ConnectsToTheCameraWithItsSerial()
        {
            // A fresh connection reports emissivity 0.95, and its user-defined emissivity equals
            // the class constant rather than the -1 that a gateway without a camera reports.
            using (var gateway = new T87xGateway(12345678))
            {
                Assert.True(gateway.IsConnected);
                Assert.Equal(12345678UL, gateway.SerialNumber);
                Assert.Equal(0.95f, gateway.Emissivity);
                Assert.Equal(T87xGateway.UserDefinedEmissivityDefault, gateway.EmissivityUserDefined);
            }
        }

        [Fact]
        public void SettingsReadBackAsWritten()
        {
            using (var gateway = new T87xGateway(7))
            {
                gateway.CurrentMeasurementRange = 2;
                gateway.TimeAndDateUnix = 1600000000UL;
                gateway.BackLightIntensity = 5;
                gateway.DeviceShutdownTime = 15;
                Assert.Equal(2, gateway.CurrentMeasurementRange);
                Assert.Equal(1600000000UL, gateway.TimeAndDateUnix);
                Assert.Equal(5, gateway.BackLightIntensity);
                Assert.Equal(15, gateway.DeviceShutdownTime);
                // Zero is a valid shutdown time and reads back as zero instead of being rejected
                // or replaced.
                gateway.DeviceShutdownTime = 0;
                Assert.Equal(0, gateway.DeviceShutdownTime);
            }
        }

        [Fact]
        public void RestartKeepsTheSettingsAndFactoryResetRestoresThem()
        {
            using (var gateway = new T87xGateway(7))
            {
                ushort factoryBackLight = gateway.BackLightIntensity;
                ushort factoryShutdown = gateway.DeviceShutdownTime;
                gateway.CurrentMeasurementRange = 1;
                gateway.BackLightIntensity = (ushort)(factoryBackLight + 1);
                gateway.DeviceShutdownTime = 0;
                gateway.TimeAndDateUnix = 1000UL;
                gateway.setScaleRange(-10f, 50f);
                gateway.setOptiScaleRange(500f, 900f);
                // The restart comes after all the writes, so each assertion below proves that a
                // value survived it.
                gateway.restartDevice();
                Assert.Equal(1, gateway.CurrentMeasurementRange);
                Assert.Equal(factoryBackLight + 1, gateway.BackLightIntensity);
                Assert.Equal(0, gateway.DeviceShutdownTime);
                Assert.Equal(1000UL, gateway.TimeAndDateUnix);
                // The clock is only checked to move past the written 1000, not to reach any
                // particular value, since the reset replaces it with one the test does not know.
                gateway.triggerFactoryReset();
                Assert.Equal(0, gateway.CurrentMeasurementRange);
                Assert.Equal(factoryBackLight, gateway.BackLightIntensity);
                Assert.Equal(factoryShutdown, gateway.DeviceShutdownTime);
                Assert.NotEqual(0, factoryShutdown);
                Assert.True(gateway.TimeAndDateUnix > 1000UL);
            }
        }

        [Fact]
        public void SerialZeroFindsNoCamera()
        {
            // With serial 0 every setter and command below must run without throwing, and
            // afterwards each reading is zero, except the user-defined emissivity, which is -1.
            using (var gateway = new T87xGateway(0))
            {
                gateway.CurrentMeasurementRange = 2;
                gateway.BackLightIntensity = 5;
                gateway.DeviceShutdownTime = 15;
                gateway.TimeAndDateUnix = 99UL;
                gateway.setScaleRange(0f, 1f);
                gateway.triggerFactoryReset();
                gateway.restartDevice();
                Assert.False(gateway.IsConnected);
                Assert.Equal(0UL, gateway.SerialNumber);
                Assert.Equal(0f, gateway.Emissivity);
                Assert.Equal(-1f, gateway.EmissivityUserDefined);
                Assert.Equal(0, gateway.CurrentMeasurementRange);
                Assert.Equal(0, gateway.BackLightIntensity);
                Assert.Equal(0, gateway.DeviceShutdownTime);
                Assert.Equal(0UL, gateway.TimeAndDateUnix);
            }
        }

        [Fact]
        public void DisposeDisconnects()
        {
            // No using block here, so that the state can be read after disposal.
            var gateway = new T87xGateway(7);
            gateway.Dispose();
            // A second Dispose must not throw.
            gateway.Dispose();
            Assert.False(gateway.IsConnected);
            Assert.Equal(0UL, gateway.SerialNumber);
        }
    }
}
