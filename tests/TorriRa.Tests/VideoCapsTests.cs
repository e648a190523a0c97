using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using TorriRa;
using TorriRa.BindClassDef;
using Xunit;

// The stand-in SDK holds one platform session per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorriRa.Tests
{
    public class VideoCapsTests : IDisposable
    {
        /// <summary>
        /// The handles are plain numbers, 1 to 10 and 101 and 102, never real windows. The
        /// VideoView test expects handle 1, the first preview window, in PlayResult.
        /// </summary>
        static readonly IntPtr[] PreviewWnds = Enumerable.Range(1, 10).Select(i => new IntPtr(i)).ToArray();
        static readonly IntPtr[] PlaybackWnds = { new IntPtr(101), new IntPtr(102) };
        readonly List<VideoCaps> _opened = new List<VideoCaps>();

        // Writes a platform: root unit, one region, the given cameras with one plan and two records each.
        static void Platform(int cameras, DateTime recordDay)
        {
            // DateTimeConvert counts seconds from 1970-01-01, as the ValueConvert test shows, so
            // the two records span 01:00–02:00 and 03:00–04:00 of recordDay.
            long day = new ValueConvert().DateTimeConvert(recordDay.Date);
            var lines = new List<string> { "user admin secret", "ctrlunit root - 总部", "ctrlunit sub root 分部",
                "region r1 - root 一区", "device d1 root 编码器" };
            for (int i = 0; i < cameras; i++)
            {
                lines.Add(string.Format("camera c{0} d1 r1 1920 1080 25 相机{0}", i));
                lines.Add(string.Format("plan c{0} p{0} 2", i));
                lines.Add(string.Format("record c{0} {1} {2}", i, day + 3600, day + 7200));
                lines.Add(string.Format("record c{0} {1} {2}", i, day + 10800, day + 14400));
            }
            string path = Path.Combine(Path.GetTempPath(), "isms-test.txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("ISMS_DATA", path);
        }

        VideoCaps Open(string password = "secret")
        {
            var vc = new VideoCaps("127.0.0.1", 80, "admin", password, PreviewWnds, PlaybackWnds);
            // A refused login returns null and is not tracked, so the caller must dispose it
            // itself.
            if (vc.Login()) _opened.Add(vc); else return null;
            return vc;
        }

        public void Dispose()
        {
            foreach (var vc in _opened) vc.Dispose();
        }

        static T Wait<T>(Func<T> get, Func<T, bool> done)
        {
            // Polls up to 100 times, every 50 ms, then calls get once more. It returns the latest
            // value even on timeout, and the caller's assertion then reports the failure.
            for (int i = 0; i < 100 && !done(get()); i++) Thread.Sleep(50);
            return get();
        }

        [Fact]
        public void Login_AcceptsOnlyThePlatformPassword()
        {
            Platform(1, DateTime.Today);
            var refused = new VideoCaps("127.0.0.1", 80, "admin", "wrong", PreviewWnds, PlaybackWnds);
            Assert.False(refused.Login());
            refused.Dispose();
            Assert.NotNull(Open());
        }

        [Fact]
        public void GetNodeList_BuildsTheTreeFromEveryPage()
        {
            Platform(801, DateTime.Today);
            var vc = Open();
            vc.GetNodeList(null, "");

            VideoNode root = Assert.Single(vc.ViewNodes);
            Assert.Equal("总部", root.Name);
            Assert.Equal(new[] { "分部", "一区" }, root.Nodes.Select(n => n.Name));
            List<VideoNode> cameras = root.Nodes[1].Nodes;
            Assert.Equal(801, cameras.Count);
            // All 801 cameras must reach the tree, and the last one, c800, is checked by uuid,
            // name and level.
            Assert.Contains(cameras, n => n.Uuid == "c800" && n.Name == "相机800" && n.Level == 3);

            // Without the resource tree every control unit, the root too, carries its devices.
            vc.ViewNodes.Clear();
            vc.GetNodeList(null, "", bResTree: false);
            Assert.Equal(new[] { "分部", "编码器" }, Assert.Single(vc.ViewNodes).Nodes.Select(n => n.Name));
        }

        [Fact]
        public void VideoView_StartsThePreviewAndRaisesPlayResult()
        {
            Platform(2, DateTime.Today);
            var vc = Open();
            var results = new List<int[]>();
            // The handler locks because PlayResult may be raised on another thread. Wait reads a
            // copy taken under the same lock.
            vc.PlayResult += (type, handle, wnd) => { lock (results) results.Add(new[] { type, handle, wnd.ToInt32() }); };

            DisplayInfo info = vc.VideoView("c1", "相机1");
            Assert.Equal("编码器", info.DeviceName);
            var first = Wait(() => { lock (results) return results.ToList(); }, l => l.Count == 1).Single();
            // A handle of 0 or more means the preview started; the missing camera below is
            // expected to report -1.
            Assert.True(first[1] >= 0);
            Assert.Equal(1, first[2]);
            Assert.True(Wait(() => vc.PreviewDisplayInfo, d => d != null && d.IsPlay).IsPlay);
            // The resolution comes from the camera line's 1920 and 1080. It may still be empty
            // after IsPlay turns true, so it is awaited on its own.
            Assert.Equal("1920*1080", Wait(() => vc.PreviewDisplayInfo.Resolution, r => r != "").ToString());

            vc.VideoView("missing", "none");
            var second = Wait(() => { lock (results) return results.ToList(); }, l => l.Count == 2)[1];
            Assert.Equal(-1, second[1]);
        }

        [Fact]
        public void ChangeView_KeepsTheTenthWindowAPreviewWindow()
        {
            Platform(1, DateTime.Today);
            var vc = Open();
            // Handle 10, the tenth preview window, must be selected as a preview window, and 102
            // as a playback window.
            vc.ChangeView(PreviewWnds[9]);
            Assert.Equal(PreviewWnds[9], vc.PSeledPreviewWndHandle);
            vc.ChangeView(PlaybackWnds[1]);
            Assert.Equal(PlaybackWnds[1], vc.PSeledPlaybackWndHandle);
        }

        [Fact]
        public void PlaybackMode_ReportsPlanAndSegmentsAndTakesControls()
        {
            // Records dated yesterday fall inside the playback search. The next test dates them
            // ten days back, outside it, and expects the plan but no playback.
            Platform(1, DateTime.Today.AddDays(-1));
            var vc = Open();
            List<CommonDef> plan = null, segments = null;
            vc.VideoRecPlan += l => plan = l;
            vc.VideoRecSegment += l => segments = l;
            vc.SetPlayMode(EnumDef.enThreadOperType.OPER_PLAYBACK);

            vc.VideoView("c0", "相机0");
            Assert.Equal("CVR存储", Wait(() => plan, l => l != null).Single().Name);
            Assert.Equal(2, Wait(() => segments, l => l != null).Count);
            DisplayInfo playing = Wait(() => vc.PlaybackDisplayInfo, d => d != null && d.IsPlay);
            int handle = playing.PlayHandle;
            Assert.True(handle >= 0);

            // Restarting playback on a playing window stops the old handle and starts a new one.
            vc.Btn_Event(1014);
            // Both conditions are awaited, since the display info may still show the old handle or
            // a stopped state for a while.
            DisplayInfo restarted = Wait(() => vc.PlaybackDisplayInfo, d => d.PlayHandle != handle && d.IsPlay);
            Assert.NotEqual(handle, restarted.PlayHandle);
            Assert.True(restarted.IsPlay);

            vc.Btn_Event(1003);
            // The test expects this button code to stop playback and reset the handle to -1.
            Assert.False(Wait(() => vc.PlaybackDisplayInfo, d => !d.IsPlay).IsPlay);
            Assert.Equal(-1, vc.PlaybackDisplayInfo.PlayHandle);
        }

        [Fact]
        public void PlaybackMode_WithNoRecordInTheSearchRange_PlaysNothing()
        {
            Platform(1, DateTime.Today.AddDays(-10));
            var vc = Open();
            List<CommonDef> plan = null;
            vc.VideoRecPlan += l => plan = l;
            vc.SetPlayMode(EnumDef.enThreadOperType.OPER_PLAYBACK);

            vc.VideoView("c0", "相机0");
            Assert.Single(Wait(() => plan, l => l != null));
            // Location is awaited instead of IsPlay, because no playback starts here; the storage
            // name still comes from the plan.
            DisplayInfo info = Wait(() => vc.PlaybackDisplayInfo, d => d != null && d.Location != null);
            Assert.Equal("CVR存储", info.Location);
            Assert.False(info.IsPlay);
            Assert.Empty(vc.RecSegment);
        }

        [Fact]
        public void BindClasses_TellABindingWhichPropertyChanged()
        {
            var changed = new List<string>();
            object[] sources = { new LoginParam(), new ImageParam(), new PresetOper() };
            foreach (object source in sources)
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(source))
                    p.AddValueChanged(source, (s, e) => changed.Add(p.Name));

            var login = (LoginParam)sources[0];
            login.Ip = "127.0.0.1";
            login.IPort = 80;
            login.Password = "secret";
            ((ImageParam)sources[1]).Hue = 10;
            ((PresetOper)sources[2]).PresetId = 3;
            Assert.Equal(new[] { "Ip", "IPort", "Password", "Hue", "PresetId" }, changed);
        }

        [Fact]
        public void ValueConvert_MapsTimesAndPtzButtons()
        {
            var convert = new ValueConvert();
            // 90061 is 86400 + 3600 + 60 + 1 seconds, so one day, hour, minute and second after
            // 1970-01-01.
            Assert.Equal(90061, convert.DateTimeConvert(new DateTime(1970, 1, 2, 1, 1, 1)));
            // Buttons 5 and 19 have no PTZ command and map to -1.
            Assert.Equal(new[] { 25, 21, 26, -1, 13, 14, -1 }, new[] { 1, 2, 3, 5, 11, 10, 19 }.Select(convert.PtzCommandConvert));
            // A location value outside the enum falls back to the 其它存储位置 text.
            Assert.Equal("其它存储位置", convert.RecordLocationConvert((EnumDef.recLocationType)99));
        }
    }
}
