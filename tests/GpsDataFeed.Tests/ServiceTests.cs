using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Brimeto.GpsDataFeedService;
using Brimeto.GpsDataFeedServiceClient.NamedPipes;

namespace GpsDataFeed.Tests
{
    [Collection("service")]
    public class ServiceTests
    {
        public const string RMC = "$GPRMC,123456.78,A,4530.1020,N,07334.0380,W,12.3,87.5,181226,,*24\r\n";
        public const string GGA = "$GPGGA,123456.78,4530.1020,N,07334.0380,W,1,05,0.9,35.2,M,,M,,*59\r\n";
        public const string GSA = "$GPGSA,A,3,04,09,12,17,23,,,,,,,,1.5,0.9,1.1*36\r\n";
        public const string GSV1 = "$GPGSV,2,1,05,04,45,300,40,09,12,045,33,12,70,180,45,17,30,090,28*7C\r\n";
        public const string GSV2 = "$GPGSV,2,2,05,23,05,010,20*4B\r\n";

        [Fact]
        public void NavAndStatusPacketsMakeTheSentences()
        {
            byte[] nav = ServiceFixture.Nav, stat = ServiceFixture.Status;
            string gsv1;
            Assert.Equal(RMC, iWM3150.MakeRMCstring(nav, stat));
            Assert.Equal(GGA, iWM3150.MakeGGAString(nav, stat));
            Assert.Equal(GSA, iWM3150.MakeGSAString(nav, stat));
            Assert.Equal(GSV2, iWM3150.MakeGSVString(nav, stat, out gsv1));
            Assert.Equal(GSV1, gsv1);
        }

        [Fact]
        public void WithoutFixAndWithFourOrFewerInView()
        {
            byte[] nav = (byte[])ServiceFixture.Nav.Clone(), stat = (byte[])ServiceFixture.Status.Clone();
            nav[2] = 1;
            stat[4] = 3;
            string gsv1;
            Assert.Equal("$GPRMC,123456.78,V,,,,,,,181226,,*19\r\n", iWM3150.MakeRMCstring(nav, stat));
            Assert.Equal("$GPGGA,123456.78,,,,,0,05,0.9,,M,,M,,*62\r\n", iWM3150.MakeGGAString(nav, stat));
            Assert.Equal("$GPGSA,A,1,04,09,12,17,23,,,,,,,,1.5,0.9,1.1*34\r\n", iWM3150.MakeGSAString(nav, stat));
            Assert.Equal("", iWM3150.MakeGSVString(nav, stat, out gsv1));
            Assert.Equal("$GPGSV,1,1,03,04,45,300,40,09,12,045,33,12,70,180,45*4F\r\n", gsv1);
        }

        [Fact]
        public void ModemAnswersOnTheSettingsAddressUpdateRmcAndRssi()
        {
            Assert.Equal(RMC, UDPReceiveriWM.RMC);
            Assert.Equal(GSV2, UDPReceiveriWM.GSV2);
            Assert.Equal(-77, UDPReceiveriWM.RSSI_Signal_Strength);
            Assert.True(DateTime.Now - UDPReceiveriWM.RSSI_TimeStamp < TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void StopEndsThePipeThreadWaitingForAClient()
        {
            string name = ConfigSettings.PIPE_NAME;
            ConfigSettings.PIPE_NAME = "BrimetoPipeStopTest";
            try
            {
                PipeManager manager = new PipeManager();
                manager.Initialize();
                Thread.Sleep(200);
                Assert.True(Task.Run(() => manager.Stop()).Wait(5000));
                NamedPipeIOException e = Assert.Throws<NamedPipeIOException>(() => new ClientPipeConnection("BrimetoPipeStopTest", ".").Connect());
                Assert.Contains("Error connecting to pipe", e.Message);
            }
            finally
            {
                ConfigSettings.PIPE_NAME = name;
            }
        }
    }
}
