/*
 * Tracks each disk volume's used, free and wipe-temp space, runs the system cipher.exe tool to
 * overwrite free space, and builds a coarse map of which clusters are in use. Drive.Calculate is
 * meant to be polled: it turns the size of the wipe-temp folder into per-pass and overall
 * progress, an ETA and a status string written into the drive's DataRow. StartWipe launches cipher
 * on a thread-pool thread, and WipeDataReceived reads its output lines to advance the pass counter
 * and end the wipe through StopWipe and EndWipe. EndWipe then calls GetVolumeMap, which reads the
 * volume bitmap once and hands it to CalculateClusterLocations. That method reduces the bitmap to
 * MapSize buckets and raises MapRecalculationDone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Drawing;
using System.Linq;

namespace Disk_Scrubber.DriveSpace
{
    /// <summary>
    /// Mutable progress record for one wipe; StartWipe replaces the whole object each time, so
    /// values never carry over between runs.
    /// </summary>
    internal class WipeInfo
    {
        public int WipePasses;
        /// <summary>
        /// Stays 0 until cipher reports its first write pattern, then 1, 2 or 3, and is reset to 0
        /// by StopWipe.
        /// </summary>
        public int CurrentWipePass;
        public DateTime WipeStartTime;
        public DateTime WipeEndTime;
        public TimeSpan WipeETA;
        public double WipeTotalPercent;
        public bool IsWiping;
    }

    internal class Drive
    {
        #region Constants

        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint FILE_SHARE_DELETE = 0x00000004;
        private const uint OPEN_EXISTING = 3;
        private const uint GENERIC_READ = (0x80000000);
        private const uint GENERIC_WRITE = (0x40000000);
        private const uint FILE_FLAG_NO_BUFFERING = 0x20000000;

        private const uint FILE_READ_ATTRIBUTES = (0x0080);
        private const uint FILE_WRITE_ATTRIBUTES = 0x0100;

        private const uint ERROR_INSUFFICIENT_BUFFER = 122;

        #endregion Constants

        private readonly SHFILEINFO _shinfo;
        private Process _wipeProcess;
        private ProcessStartInfo _wipeStartInfo;
        /// <summary>
        /// Highest overall percentage reported so far in this wipe; Calculate never lets the
        /// displayed value drop below it.
        /// </summary>
        private double _wipeLastPercent;
        private int _mapSize;

        /// <summary>
        /// One bit per volume cluster as returned by FSCTL_GET_VOLUME_BITMAP, where a set bit means
        /// the cluster is in use; null until GetVolumeMap succeeds.
        /// </summary>
        private BitArray _clusterMap;
        /// <summary>
        /// Static, so the path lookup happens once and is shared by every Drive instance.
        /// </summary>
        private static string _cipherLocation = "";

        public System.Drawing.Icon DriveIcon;

        /// <summary>
        /// Resolves cipher.exe by probing candidate folders under the Windows directory in order,
        /// keeping the first that contains the file.
        /// </summary>
        public string CipherLocation
        {
            get
            {
                if (string.IsNullOrEmpty(_cipherLocation))
                {
                    lock (_cipherLocation)
                    {
                        if (string.IsNullOrEmpty(_cipherLocation))
                        {
                            // SystemRoot is tried first and windir is the fallback when it is
                            // unset or empty.
                            string SysRoot = Environment.GetEnvironmentVariable("SystemRoot");
                            if (string.IsNullOrEmpty(SysRoot))
                            {
                                SysRoot = Environment.GetEnvironmentVariable("windir");
                            }

                            // System32 and SysWOW64 are checked along with the tool's folders in
                            // the side-by-side component store, for both 64-bit and 32-bit builds.
                            List<string> cipherLocations = new List<string>
                                {
                                    SysRoot + @"\system32\",
                                    SysRoot + @"\winsxs\amd64_microsoft-windows-cipher_31bf3856ad364e35_6.1.7600.16385_none_090b7101bec9a9e2\",
                                    SysRoot + @"\SysWOW64\",
                                    SysRoot + @"\winsxs\x86_microsoft-windows-cipher_31bf3856ad364e35_6.1.7600.16385_none_acecd57e066c38ac\"
                                };

                            foreach (string theLocation in cipherLocations)
                            {
                                if (File.Exists(theLocation + "cipher.exe"))
                                {
                                    _cipherLocation = theLocation + "cipher.exe";
                                    break;
                                }
                            }

                            // When no candidate exists, the bare file name is kept, so resolving
                            // it is left to the process launch.
                            if (string.IsNullOrEmpty(_cipherLocation))
                            {
                                _cipherLocation = "cipher.exe";
                            }
                        }
                    }
                }

                return _cipherLocation;
            }
        }

        /// <summary>
        /// The status text lives in column 7 of the bound DataRow, so it needs a row and whatever
        /// displays that row shows every status change.
        /// </summary>
        public string Status { get { return DriveRow[7].ToString(); } set { DriveRow[7] = value; } }

        /// <summary>
        /// Raised by CalculateClusterLocations once Clusters holds a fresh bucket array.
        /// </summary>
        public event EventHandler MapRecalculationDone;

        #region Structures

        /// <summary>
        /// Managed layout of the shell's file-info structure; the fixed 260- and 80-character
        /// strings must match the native sizes for SHGetFileInfo to marshal correctly.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        #endregion Structures

        private class Win32
        {
            public const uint SHGFI_ICON = 0x000000100; // get icon
            public const uint SHGFI_LARGEICON = 0x000000000; // get large icon
            public const uint SHGFI_SMALLICON = 0x000000001; // get small icon

            [DllImport("shell32.dll")]
            public static extern IntPtr SHGetFileInfo(
                     string pszPath,
                     uint dwFileAttributes,
                     ref SHFILEINFO psfi,
                     uint cbSizeFileInfo,
                     uint uFlags);
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr CreateFile(
          string lpFileName,
          uint dwDesiredAccess,
          uint dwShareMode,
          IntPtr lpSecurityAttributes,
          uint dwCreationDisposition,
          uint dwFlagsAndAttributes,
          IntPtr hTemplateFile
          );

        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
        private static extern bool DeviceIoControl(
            IntPtr hDevice, uint dwIoControlCode,
            IntPtr lpInBuffer, uint nInBufferSize,
            [Out] IntPtr lpOutBuffer, uint nOutBufferSize,
            ref uint lpBytesReturned, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetDriveType(string lpRootPathName);

        public bool IsMonitoring = false;
        public decimal FreeSpace;
        public decimal UsedSpace;
        public decimal WipeSpace;
        public long WipeSpaceBytes;
        public DriveInfo DriveInfo;
        public DataRow DriveRow;
        public bool IsCalculatingMap;
        public WipeInfo WipeInfo;
        public int MapSize { get { return _mapSize; } set { _mapSize = value; } }
        public int MapDensity { get; set; }
        public int[] Clusters { get; set; }

        /// <summary>
        /// Loads the small shell icon for the drive root; any failure is swallowed and leaves
        /// DriveIcon null.
        /// </summary>
        public Drive(DriveInfo info, DataRow row)
        {
            DriveInfo = info;
            DriveRow = row;

            try
            {
                Win32.SHGetFileInfo(DriveInfo.RootDirectory.ToString(), 0, ref _shinfo, (uint)Marshal.SizeOf(_shinfo), Win32.SHGFI_ICON
                    | Win32.SHGFI_SMALLICON);

                DriveIcon = Icon.FromHandle(_shinfo.hIcon);
            }
            catch
            {
            }

            // Starts with an idle, zero-pass WipeInfo so Calculate and StartWipe can read it
            // before any wipe has run.
            WipeInfo = new WipeInfo {CurrentWipePass = 0, WipePasses = 0, WipeEndTime = new DateTime(), WipeStartTime = new DateTime(), IsWiping = false};
        }

        public Drive(DriveInfo info)
            : this(info, null)
        {
        }

        /// <summary>
        /// Recomputes the space percentages from DriveInfo and the wipe-temp folder, then sets
        /// progress, ETA and status.
        /// </summary>
        public void Calculate()
        {
            long Total = DriveInfo.TotalSize;
            long Free = DriveInfo.AvailableFreeSpace;

            // Example: a 100 GB drive with 40 GB free and 10 GB in the temp folder gives 60% used
            // and 40% free, then WipeSpace 10% and, after the subtraction below, 50% used.
            UsedSpace = (decimal)(Total - Free) / Total * 100;
            FreeSpace = (decimal)Free / Total * 100;

            this.WipeSpaceBytes = this.GetTempWipeDirectorySize();

            this.WipeSpace = (decimal)this.WipeSpaceBytes / Total * 100;

            // subtract our WipeSpace to show the total used space of all files, but not the cipher temp files if they exist

            this.UsedSpace -= this.WipeSpace;

            if (WipeInfo.IsWiping)
            {
                // Share of the current pass done: temp bytes over free space plus temp bytes, e.g.
                // 10 / (40 + 10) * 100 = 20%.
                decimal wipePercentage = this.WipeSpace / (this.FreeSpace + this.WipeSpace) * 100;
                // Each pass is worth 100 / WipePasses; finished passes count whole. Example: 3
                // passes on pass 2 with 20% done gives 33.33 * 1 + 20 / 3 = 40.0%.
                this.WipeInfo.WipeTotalPercent = (100d / WipeInfo.WipePasses) * Math.Max(WipeInfo.CurrentWipePass - 1, 0) + (double)(wipePercentage / WipeInfo.WipePasses);
                this.WipeInfo.WipeTotalPercent = Math.Abs(Math.Round(this.WipeInfo.WipeTotalPercent, 2));

                // The temp folder shrinks when cipher moves to the next pass, so the raw figure
                // can fall; holding the last value keeps progress monotonic.
                if (this.WipeInfo.WipeTotalPercent < _wipeLastPercent)
                {
                    this.WipeInfo.WipeTotalPercent = _wipeLastPercent;
                }

                _wipeLastPercent = this.WipeInfo.WipeTotalPercent;

                TimeSpan ts = DateTime.Now - WipeInfo.WipeStartTime;
                // Extrapolates from elapsed time: 10 minutes at 40% gives 10 * (60 / 40) = 15
                // minutes remaining.
                if (this.WipeInfo.WipeTotalPercent > 0)
                    this.WipeInfo.WipeETA = new TimeSpan((long)(ts.Ticks * ((100.00d - this.WipeInfo.WipeTotalPercent) / this.WipeInfo.WipeTotalPercent)));
                if (this.WipeInfo.CurrentWipePass > 0)
                {
                    Status = "Scrubbing - " + this.WipeInfo.WipeTotalPercent + "%";
                }

                // While wiping, the status is set by the progress text above, not by the idle
                // rules below.
                return;
            }

            // Drives other than fixed disks stay unusable unless the settings hold a valid key.
            if (this.DriveInfo.DriveType != DriveType.Fixed && !Program.Settings.ValidKey)
            {
                Status = "Full version only";
                return;
            }

            Status = "Ready";
        }

        /// <summary>
        /// Acts as a toggle: starts a wipe when idle, otherwise audits and aborts the running one.
        /// </summary>
        public void StartWipe(int passes)
        {
            if (!WipeInfo.IsWiping)
            {
                Status = "Starting Scrub";
                _wipeLastPercent = 0d;

                // A new WipeInfo with IsWiping set is created before the work item is queued, so a
                // second call made meanwhile takes the abort branch.
                WipeInfo = new WipeInfo
                               {
                                   CurrentWipePass = 0,
                                   WipePasses = passes,
                                   WipeEndTime = new DateTime(),
                                   WipeStartTime = DateTime.Now,
                                   IsWiping = true
                               };
                // The launch runs on a thread-pool thread, so this method returns at once and the
                // output handler runs on background threads.
                ThreadPool.QueueUserWorkItem(
                    t =>
                        {
                            Program.Statistic.AddAudit("Start Scrub|" + DriveInfo.RootDirectory + "|" + DateTime.Now);
                            // Runs cipher /w on the drive root with no window and redirected
                            // output, which is needed for the asynchronous line reading below.
                            _wipeStartInfo = new ProcessStartInfo
                                                     {
                                                         CreateNoWindow = true,
                                                         RedirectStandardOutput = true,
                                                         RedirectStandardInput = true,
                                                         UseShellExecute = false,
                                                         Arguments = "/w:" + DriveInfo.RootDirectory,
                                                         FileName = CipherLocation
                                                     };

                            _wipeProcess = new Process { StartInfo = _wipeStartInfo };
                            // Each output line from cipher reaches WipeDataReceived, which drives
                            // pass tracking and completion.
                            _wipeProcess.OutputDataReceived += WipeDataReceived;

                            try
                            {
                                _wipeProcess.Start();
                                _wipeProcess.BeginOutputReadLine();
                            }
                            catch (Exception)
                            {
                                // If the process cannot start, the wipe flag is cleared and a
                                // modal error box is shown.
                                WipeInfo.IsWiping = false;
                                new Message("Error", "Your system is missing cipher.exe, please contact support support@vendor.example").ShowDialog();
                            }
                        });
            }
            else
            {
                // The abort audit entry records the time elapsed since the wipe started.
                Program.Statistic.AddAudit("Kill Scrub|" + DriveInfo.RootDirectory + "|" + (DateTime.Now - this.WipeInfo.WipeStartTime));
                StopWipe();
                Status = "Scrub Aborted";
            }
        }

        /// <summary>
        /// Ends the cipher process, deletes its temp folder and resets the pass counter; also
        /// called on normal completion from WipeDataReceived.
        /// </summary>
        public void StopWipe()
        {
            WipeInfo.IsWiping = false;
            WipeInfo.WipeEndTime = DateTime.Now;
            try
            {
                // Kill errors are ignored so cleanup still runs if the process was never started
                // or has already exited.
                _wipeProcess.Kill();
            }
            catch
            {
            }

            CleanTempWipeFiles();
            WipeInfo.CurrentWipePass = 0;
            Status = "Scrub Stopped";
        }

        /// <summary>
        /// Reduces the cluster bitmap to MapSize buckets, each holding the percentage of used
        /// clusters in that slice of the volume.
        /// </summary>
        public void CalculateClusterLocations()
        {
            if (_clusterMap == null || _mapSize == 0)
            {
                return;
            }

            IsCalculatingMap = true;
            // Example: a 1,000,000-cluster bitmap and MapSize 100 give MapDensity 10,000 clusters
            // per bucket.
            MapDensity = _clusterMap.Length / _mapSize;
            Clusters = new int[_mapSize + 2];
            int cSum = 0;
            for (int i = 0; i < _clusterMap.Length; i++)
            {
                // A bucket is written when i reaches the start of the next slice, so bucket k
                // receives the count of bits k*MapDensity to (k+1)*MapDensity-1.
                if ((i % MapDensity) == 0 && i > 0)
                {
                    if ((i / MapDensity) - 1 < Clusters.Length)
                    {
                        if (cSum > 0)
                        {
                            // Example: 2,500 used clusters out of 10,000 in a slice stores 25.
                            Clusters[(i / MapDensity) - 1] = (int)(((double)cSum / MapDensity) * 100);
                        }
                        else
                        {
                            Clusters[(i / MapDensity) - 1] = 0;
                        }

                        // The counter restarts here, before the bit at the start of the next slice
                        // is counted.
                        cSum = 0;
                    }
                }

                if (_clusterMap[i])
                    cSum++;
            }

            IsCalculatingMap = false;
            if (this.MapRecalculationDone != null)
            {
                this.MapRecalculationDone(this, null);
            }
        }

        /// <summary>
        /// Reads the volume's allocation bitmap with FSCTL_GET_VOLUME_BITMAP and then rebuilds the
        /// bucket map.
        /// </summary>
        public void GetVolumeMap()
        {
            // the map is read only once per drive

            if (_clusterMap != null && (_clusterMap.Count > 0))
            {
                return;
            }

            IsCalculatingMap = true;

            IntPtr pUsedMap = IntPtr.Zero;
            IntPtr Handle = IntPtr.Zero;

            try
            {
                // Turns a root like C:\ into c:, which OpenVolume prefixes with \\.\ to open the
                // volume device.
                Handle = OpenVolume(DriveInfo.Name.Replace("\\", "").ToLower());

                Int64 StartingLcn = 0;

                // The starting cluster number (0, the whole volume) is pinned so its address can
                // be passed as the input buffer.
                GCHandle gch = GCHandle.Alloc(StartingLcn, GCHandleType.Pinned);
                IntPtr pStartingLcn = gch.AddrOfPinnedObject();

                // Default 64 megabyte, should be enough
                uint outBufferSize = 64 * 1024 * 1024;
                uint outSize = 0;
                // 64 MB of output holds bits for about 536 million clusters, plus the two 8-byte
                // header fields.
                pUsedMap = Marshal.AllocHGlobal((int)outBufferSize);
                var ptr = pUsedMap;
                var result = DeviceIoControl(Handle, FSConstants.FSCTL_GET_VOLUME_BITMAP, pStartingLcn, (uint)Marshal.SizeOf(StartingLcn), ptr, outBufferSize, ref outSize, IntPtr.Zero);

                gch.Free();

                // On failure no map is stored, so _clusterMap stays null and a later call tries
                // again.
                if (!result)
                {
                    return;
                }

                // The output starts with two 64-bit values, the starting cluster and the bitmap
                // length in bits, followed by the bitmap bytes.
                var returnedStartLcn = (long)Marshal.PtrToStructure(ptr, typeof(long));

                ptr = (IntPtr)((Int64)ptr + sizeof(long));
                var bitmapSize = (long)Marshal.PtrToStructure(ptr, typeof(long));

                var bitmapBytesLength = (int)(bitmapSize / 8);
                bitmapBytesLength++; // round requested length to the next 8-bit boundary. Note that the bits after this boundary are uninitialized, it's the caller's responsibility to deal with this.
                var p1 = (IntPtr)((Int64)ptr + sizeof(long));
                var bitmapBytes = new byte[bitmapBytesLength];
                Marshal.Copy(p1, bitmapBytes, 0, bitmapBytesLength);
                // BitArray takes the lowest bit of each byte first, which matches the bitmap's
                // order of one bit per cluster.
                _clusterMap = new BitArray(bitmapBytes);
                _clusterMap.Length = (int)bitmapSize; // trim back
            }
            finally
            {
                // Runs on both success and early return, so the volume handle and the unmanaged
                // buffer are released either way.
                CloseHandle(Handle);
                Handle = IntPtr.Zero;

                Marshal.FreeHGlobal(pUsedMap);
                pUsedMap = IntPtr.Zero;
            }

            IsCalculatingMap = false;

            // Buckets are recomputed only after a newly read bitmap; the early return at the top
            // skips it.
            CalculateClusterLocations();
        }

        /// <summary>
        /// Marks the wipe finished, records it in the audit log and re-reads the volume map.
        /// </summary>
        private void EndWipe()
        {
            WipeInfo.IsWiping = false;
            WipeInfo.WipeEndTime = DateTime.Now;

            Program.Statistic.AddAudit("Finish Scrub|" + this.DriveInfo.RootDirectory + "|" + (DateTime.Now - this.WipeInfo.WipeStartTime));
            Status = "Complete";
            GetVolumeMap();
        }

        /// <summary>
        /// Deletes the EFSTMPWP folder that cipher fills at the drive root, retrying because its
        /// files may still be held open just after the process ends.
        /// </summary>
        private void CleanTempWipeFiles()
        {
            DirectoryInfo TempWipeDir = new DirectoryInfo(DriveInfo.RootDirectory + "EFSTMPWP/");
            if (TempWipeDir.Exists)
            {
                bool success = false;
                int tries = 0;

                // At most four attempts 200 ms apart, about 0.8 seconds, after which the folder is
                // left in place without any error.
                while (!success && tries < 4)
                {
                    try
                    {
                        TempWipeDir.Delete(true);
                        success = true;
                    }
                    catch
                    {
                        tries++;
                        Thread.Sleep(200);
                    }
                }
            }
        }

        /// <summary>
        /// Sums the sizes of files directly inside the temp folder; a missing folder or any IO
        /// error gives 0.
        /// </summary>
        private long GetTempWipeDirectorySize()
        {
            long TempWipeSize = 0;
            try
            {
                DirectoryInfo TempWipeDir = new DirectoryInfo(DriveInfo.RootDirectory + "EFSTMPWP/");
                if (TempWipeDir.Exists)
                {
                    FileInfo[] TempFiles = TempWipeDir.GetFiles();

                    if (TempFiles.Length > 0)
                    {
                        TempWipeSize = TempFiles.Sum(file => file.Length);
                    }
                }
            }
            catch
            {
            }

            return TempWipeSize;
        }

        /// <summary>
        /// Reads cipher's output: the headers for the 0x00, 0xFF and random-data passes set the
        /// current pass, and a line of dots ends the wipe.
        /// </summary>
        private void WipeDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                if (e.Data.Contains("Writing 0x00"))
                {
                    WipeInfo.CurrentWipePass = 1;
                }
                else if (e.Data.Contains("Writing 0xFF"))
                {
                    WipeInfo.CurrentWipePass = 2;
                }
                else if (e.Data.Contains("Writing Random Numbers"))
                {
                    WipeInfo.CurrentWipePass = 3;
                }
                else if (e.Data.Contains("........."))
                {
                    // The line of dots triggers completion through EndWipe, and progress is forced
                    // to 100%.
                    EndWipe();
                    WipeInfo.WipeTotalPercent = 100d;
                }

                // Example: with 1 pass requested, the 0xFF header sets pass 2, which equals 1 + 1,
                // so the wipe is stopped and reported complete.
                if (WipeInfo.WipePasses + 1 == WipeInfo.CurrentWipePass) // selected pass plus our 1 starting point = finish trigger
                {
                    // StopWipe resets CurrentWipePass to 0, so the reached pass is saved and
                    // restored afterwards.
                    int currentPass = WipeInfo.CurrentWipePass;
                    StopWipe();
                    EndWipe();
                    WipeInfo.CurrentWipePass = currentPass;
                    WipeInfo.WipeTotalPercent = 100d;

                    return;
                }

                // Without a valid key, reaching the second pass stops the wipe and shows one of
                // three passes as done, 33%.
                if (!Program.Settings.ValidKey && WipeInfo.CurrentWipePass == 2)
                {
                    StopWipe();
                    EndWipe();
                    Status = "Trial Version - terminated after 1st pass";
                    WipeInfo.CurrentWipePass = 1;
                    WipeInfo.WipeTotalPercent = 33d;
                }
            }
        }

        /// <summary>
        /// Opens the volume device for reading with read and write sharing and returns the raw
        /// handle, which is -1 when opening fails.
        /// </summary>
        private static IntPtr OpenVolume(string DeviceName)
        {
            var Handle = CreateFile(@"\\.\" + DeviceName, GENERIC_READ, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            if ((int)Handle == -1)
            {
                Marshal.GetLastWin32Error().ToString();
            }

            return Handle;
        }

        private static IntPtr OpenFile(string path)
        {
            IntPtr Handle = CreateFile(path, FILE_READ_ATTRIBUTES | FILE_WRITE_ATTRIBUTES, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);

            if ((int)Handle == -1)
            {
                throw new Exception(Marshal.GetLastWin32Error().ToString());
            }

            return Handle;
        }
    }
}
