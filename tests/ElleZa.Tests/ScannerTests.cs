/*
 * Drives the scanner bindings directly, without the app screens: a ScanDevice's open state and
 * modes, the default ScanManager's symbology values and settings, and a barcode given to
 * Scanner.Trigger that reaches the Decoded event only through StartScan on an open device. The
 * asserts show ScanDevice state is shared by every instance, so the tests close or reset the
 * scanner before they end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Device;
using Android.Talrilor;
using HostRuntime;
using Xunit;

namespace ElleZa.Tests
{
    // Talrilor and ScanDevice: the scanner configured through the bindings, as the app does it.
    public class ScannerTests
    {
        [Fact]
        public void ScanDevice_KeepsItsStateForEveryObject()
        {
            var device = new ScanDevice();
            Assert.True(device.SetOutScanMode(1));
            device.ScanLaserMode = 8;
            Assert.True(device.OpenScan());

            // A fresh instance already reports the first one's open state and modes, and closing
            // it closes the first, so the state is not kept per object.
            var other = new ScanDevice();
            Assert.Equal((true, 8, 1), (other.IsScanOpened, other.ScanLaserMode, other.OutScanMode));
            Assert.True(other.CloseScan());
            Assert.False(device.IsScanOpened);
        }

        [Fact]
        public void ScanManager_KeepsSymbologiesAndState()
        {
            ScanManager manager = ScanManager.GetDefaultInstance(null);
            Assert.Same(manager, ScanManager.GetDefaultInstance(null));
            // The default instance is one shared object, as the line above checks, so it is reset
            // to drop values left by other tests.
            manager.ResetScan();
            manager.EnableAllSYM(false);
            manager.SetSYMValueInts(new[] { 740 }, new[] { 1 });
            manager.SetSYMValueInts(new[] { 820 }, new[] { 1 });
            // The two ids set one at a time read back 1, while id 3, touched only by
            // EnableAllSYM(false), reads 0.
            Assert.Equal(new[] { 1, 1, 0 }, manager.GetSYMValueInts(new[] { 740, 820, 3 }));
            Assert.False(manager.IsSYMEnabled(3));

            manager.DecodeTimeout = 3000;
            manager.Prefix = "[";
            Assert.True(manager.OpenScanner());
            Assert.Equal((true, 3000, "["), (manager.IsScannerOpen, manager.DecodeTimeout, manager.Prefix));
            Assert.True(manager.CloseScanner());
            Assert.False(manager.IsScannerOpen);
        }

        [Fact]
        public void WaitingBarcode_IsDecodedOnStartScan_OnlyWhenOpen()
        {
            byte[] barcode = Encoding.ASCII.GetBytes("@ANSI 636000");
            var decoded = new List<byte[]>();
            Action<byte[], byte> onDecoded = (b, type) => decoded.Add(b);
            Scanner.Decoded += onDecoded;
            var device = new ScanDevice();
            try {
                device.CloseScan();
                // With the device closed, Trigger refuses the barcode and StartScan decodes
                // nothing.
                Assert.False(Scanner.Trigger(barcode));
                Assert.False(device.StartScan());
                Assert.Empty(decoded);

                device.OpenScan();
                // Once the device is open, StartScan decodes the barcode given to Trigger earlier
                // and raises Decoded once with the same bytes.
                Assert.True(device.StartScan());
                Assert.Equal(barcode, Assert.Single(decoded));
                Assert.Equal("@ANSI 636000", device.ScanCodeValue);
            } finally {
                // Decoded is a static event and the device state is shared, so both are undone
                // even when an assert fails.
                Scanner.Decoded -= onDecoded;
                device.CloseScan();
            }
        }
    }
}
