using SOLLATRA.Hardware;
using SOLLATRA.IO.Formats.DollarSign;
using SOLLATRA.IO.Structure;
using SOLLATRA.SeaTag.Packets;
using SOLLATRA.SeaTag.Tags;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SOLLATRA.Tests.Tag
{
    /// <summary>
    /// A tag on the serial line: the stand-in tag on a pty, reached through SOLLATRA.config's
    /// MainPort, the com system and DeviceProxy. One at a time: SOLLATRAConfiguration is global.
    /// </summary>
    [Collection("Tag")]
    public class TagTests
    {
        [Fact]
        public async Task ReadsEveryFeatureAsItsValueType()
        {
            using (var bench = new TagBench(TagBench.Fields()))
            {
                Assert.True(bench.ComSystem.Chain.Port.IsOpen);
                Assert.True(await bench.Tag.ReadAsync());
                // After a full read every component must be valid. ComponentID names the one that
                // is not.
                Assert.All(bench.Tag.Components.Cast<DeviceFeature>(), f => Assert.True(f.IsValid, f.ComponentID));

                var universal = bench.Feature<UniversalFeature>(SeaTagFeatureTypes.UniversalTagFeature);
                Assert.Equal(TagTypes.SEATAG_GEO, universal.Model.Value);
                Assert.Equal(1234, universal.SerialNumber.Value);
                Assert.Equal("V1.20", universal.FirmwareVersion.Value);
                Assert.Equal(3, bench.Feature<LogFeature>(SeaTagFeatureTypes.LogTagFeature).LogUsedPackets.Value);

                var recorder = bench.Feature<AcousticRecorderFeature>(SeaTagFeatureTypes.AcousticRecorderFeature);
                // DUTY_ON "90" is seconds, and ATXREP "60" gives one minute.
                Assert.Equal(TimeSpan.FromSeconds(90), recorder.DutyOn.Value);
                Assert.Equal(RecordingMode.DutyCycle, recorder.RecordingMode.Value);

                var argos = bench.Feature<ArgosFeature>(SeaTagFeatureTypes.Argos);
                Assert.Equal(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_DAILY | SOLLATRASeaTagDataTransmissionFlags.DATA_TX_SENSORS,
                    ((DataTransmitMode)argos.TransmitMode.Value).Mode);
                // Dates come from digit strings: "2024031500" is 2024-03-15 00:00, and CLOCK adds
                // minutes and seconds.
                Assert.Equal(new DateTime(2024, 3, 15, 0, 0, 0), argos.TransmitStart.Value);
                Assert.Equal(TimeSpan.FromMinutes(1), argos.RepetitionPeriod.Value);
                Assert.Equal(true, argos.NegativeCorrections.Value);

                var mission = bench.Feature<AbsoluteMissionTimeFeature>(SeaTagFeatureTypes.AbsoluteMissionTime);
                Assert.Equal(new DateTime(2024, 3, 15, 14, 30, 0), mission.Clock.Value);
                Assert.Equal(SOLLATRASeaTagTState.TSTATE_READY, mission.TagState.Value);
                Assert.Equal(SOLLATRASeaTagRLTCode.RLT_NONE, mission.ReleaseCode.Value);
                Assert.Equal(-2, mission.ReleaseDeltaTTemperature.Value);
            }
        }

        [Fact]
        public async Task WrittenFeaturesVerifyAndReadBack()
        {
            using (var bench = new TagBench(TagBench.Fields()))
            {
                Assert.True(await bench.Tag.ReadAsync());
                var universal = bench.Feature<UniversalFeature>(SeaTagFeatureTypes.UniversalTagFeature);
                var argos = bench.Feature<ArgosFeature>(SeaTagFeatureTypes.Argos);
                var mission = bench.Feature<AbsoluteMissionTimeFeature>(SeaTagFeatureTypes.AbsoluteMissionTime);
                universal.Model.Value = TagTypes.MICROMARS;
                universal.SerialNumber.Value = 4321;
                bench.Feature<LogFeature>(SeaTagFeatureTypes.LogTagFeature).LogMaxPackets.Value = 8192;
                bench.Feature<AcousticRecorderFeature>(SeaTagFeatureTypes.AcousticRecorderFeature).DutyOff.Value = TimeSpan.FromMinutes(20);
                ((DataTransmitMode)argos.TransmitMode.Value).TransmitDaily = false;
                argos.TransmitMode.Invalidate();
                argos.TransmitEnd.Value = new DateTime(2025, 1, 2, 3, 0, 0);
                argos.TransmitEmpty.Value = true;
                mission.MissionEnd.Value = new DateTime(2025, 5, 6, 7, 8, 9);
                mission.TagState.Value = SOLLATRASeaTagTState.TSTATE_SHIPPING;
                mission.ReleaseDarkTime.Value = TimeSpan.FromHours(12);

                Assert.True(await bench.Tag.WriteAsync());
                Assert.True(await bench.Tag.VerifyAsync());

                // A fresh DeviceProxy on the same com system reads from the tag, not from the
                // first proxy's values.
                using (var again = new DeviceProxy("0", bench.ComSystem))
                {
                    Assert.True(await again.ReadAsync());
                    var argosAgain = (ArgosFeature)again.FindFeature(SeaTagFeatureTypes.Argos);
                    var missionAgain = (AbsoluteMissionTimeFeature)again.FindFeature(SeaTagFeatureTypes.AbsoluteMissionTime);
                    Assert.Equal(TagTypes.MICROMARS, ((UniversalFeature)again.FindFeature(SeaTagFeatureTypes.UniversalTagFeature)).Model.Value);
                    // Clearing TransmitDaily leaves only the sensor flag.
                    Assert.Equal(SOLLATRASeaTagDataTransmissionFlags.DATA_TX_SENSORS, ((DataTransmitMode)argosAgain.TransmitMode.Value).Mode);
                    Assert.Equal(new DateTime(2025, 1, 2, 3, 0, 0), argosAgain.TransmitEnd.Value);
                    Assert.Equal(new DateTime(2025, 5, 6, 7, 8, 9), missionAgain.MissionEnd.Value);
                    Assert.Equal(TimeSpan.FromHours(12), missionAgain.ReleaseDarkTime.Value);
                }

                // A value the tag does not hold fails verify: Value takes the tag's answer and
                // LastVerifyResult keeps what was expected.
                universal.SerialNumber.Value = 1;
                // On failure Value takes the tag's 4321, and the feature turns invalid.
                Assert.False(await bench.InSession(universal.VerifyAsync));
                Assert.False(universal.IsValid);
                Assert.Equal(4321, universal.SerialNumber.Value);
                Assert.Equal("1", universal.SerialNumber.LastVerifyResult);
            }
        }

        [Fact]
        public async Task RecorderWritesOnlyTheFieldsItsModeUses()
        {
            using (var bench = new TagBench(TagBench.Fields()))
            {
                var recorder = bench.Feature<AcousticRecorderFeature>(SeaTagFeatureTypes.AcousticRecorderFeature);
                // Before a read there is no mode: it fails validation and its write.
                Assert.False(recorder.Validate());
                Assert.False(await bench.InSession(recorder.WriteAsync));
                Assert.True(await bench.InSession(recorder.ReadAsync));

                recorder.RecordingMode.Value = RecordingMode.Off;
                recorder.DutyOn.Value = TimeSpan.FromSeconds(30);
                Assert.True(await bench.InSession(recorder.WriteAsync));
                Assert.True(await bench.InSession(recorder.ReadAsync));
                Assert.Equal(RecordingMode.Off, recorder.RecordingMode.Value);
                // In Off mode DutyOn is not written, so the read-back gives the tag's 90 s, not 30
                // s.
                Assert.Equal(TimeSpan.FromSeconds(90), recorder.DutyOn.Value);

                recorder.RecordingMode.Value = RecordingMode.DutyCycle;
                recorder.DutyOn.Value = TimeSpan.FromSeconds(30);
                Assert.True(await bench.InSession(recorder.WriteAsync));
                Assert.True(await bench.InSession(recorder.ReadAsync));
                // In DutyCycle mode DutyOn is written.
                Assert.Equal(TimeSpan.FromSeconds(30), recorder.DutyOn.Value);
            }
        }

        [Fact]
        public void TransmitModeEqualsOnlyATrackerOfTheSameMode()
        {
            var mode = new DataTransmitMode(6);
            Assert.True(mode.Equals(new DataTransmitMode(6)));
            Assert.False(mode.Equals(null));
            // Only a DataTransmitMode can be equal; the bare number 6 is not.
            Assert.False(mode.Equals(6));
        }

        [Fact]
        public void TransmitModeTellsBindingsOfTheFlagsItChanges()
        {
            var mode = new DataTransmitMode(0);
            var names = new System.Collections.Generic.List<string>();
            mode.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            mode.TransmitDaily = true;
            mode.Mode = SOLLATRASeaTagDataTransmissionFlags.DATA_TX_SENSORS;
            // An empty name stands for every property.
            Assert.Equal(new[] { "Mode", "TransmitDaily", "" }, names);
        }

        [Fact]
        public async Task UnansweredFieldFailsItsPropertyAndTheFeature()
        {
            var fields = TagBench.Fields();
            // With REV missing, the tag leaves that field unanswered.
            fields.Remove("REV");
            using (var bench = new TagBench(fields))
            {
                var universal = bench.Feature<UniversalFeature>(SeaTagFeatureTypes.UniversalTagFeature);
                Assert.False(await bench.InSession(universal.ReadAsync));
                Assert.False(universal.IsValid);
                Assert.False(universal.HardwareRevision.IsValid);
                // Only the unanswered property fails; the rest still read.
                Assert.Null(universal.HardwareRevision.Value);
                Assert.True(universal.SerialNumber.IsValid);
                Assert.Equal(TagTypes.SEATAG_GEO, universal.Model.Value);
            }
        }

        [Fact]
        public async Task SecondClaimWaitsUntilTheFirstInterfaceIsDisposed()
        {
            using (var bench = new TagBench(TagBench.Fields()))
            {
                SOLLATRAComInterface first = await bench.Tag.BeginComsSection();
                Task<SOLLATRAComInterface> second = bench.Tag.BeginComsSection();
                // The pause gives the second claim time to complete wrongly if the claim were not
                // exclusive.
                await Task.Delay(300);
                Assert.False(second.IsCompleted);
                // While a claim is held, the com system is not ready.
                Assert.False(bench.ComSystem.IsReady);

                first.Dispose();
                // The 5 s bound turns a second claim that never proceeds into a failure instead of
                // a hang.
                Assert.Same(second, await Task.WhenAny(second, Task.Delay(5000)));
                using (SOLLATRAComInterface coms = await second)
                {
                    Assert.True(coms.IsValid);
                    // A second dispose of the first interface leaves this claim standing.
                    first.Dispose();
                    Assert.False(bench.ComSystem.IsReady);
                }
                // Readiness returns only once the last claim is disposed.
                Assert.True(bench.ComSystem.IsReady);
            }
        }

        [Fact]
        public async Task LogDownloadWritesOneCsvRowPerLoggedPacket()
        {
            using (var bench = new TagBench(TagBench.Fields(), "013039", "020064", "030A28"))
            {
                var log = bench.Feature<LogFeature>(SeaTagFeatureTypes.LogTagFeature);
                var csv = new StringWriter();
                // LogFeatureUI.DownloadBtn_Click without its file dialog.
                using (await bench.Tag.BeginComsSection())
                {
                    Assert.True(await log.StartLogRead());
                    Packet packet;
                    // The loop stops at the first packet that parses as Empty, which marks the end
                    // of the log.
                    while ((packet = PacketFactory.ParsePacket(await log.GetNextPacket())).PacketType != PacketTypes.Empty)
                        csv.Write(packet.CSVString);
                }
                // RemoveEmptyEntries drops the empty piece after the final newline.
                string[] rows = csv.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "SDPT_POSDPT", "SDPT_POSMAG", "SDPT_POSTMP" }, rows.Select(r => r.Split(',')[0]));
            }
        }
    }
}
