using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppCamera;
using Xunit;

namespace AppCamera.Tests
{
    public class Form1Tests
    {
        static Form1 Start(string arg)
        {
            string path = Path.Combine(Path.GetTempPath(), "isms-appcamera.txt");
            File.WriteAllLines(path, new[] { "user admin 12345", "ctrlunit root - 总部", "region r1 - root 一区",
                "device d1 root 编码器", "camera cam1 d1 r1 1920 1080 25 大门", "camera cam2 d1 r1 1280 720 25 停车场" });
            Environment.SetEnvironmentVariable("ISMS_DATA", path);
            // Windows Forms' debug-run check: a control touched off its own thread throws
            Control.CheckForIllegalCrossThreadCalls = true;
            var form = new Form1(new[] { arg });
            form.Show();
            return form;
        }

        static CameraVideoControl[] Tiles(Form1 form)
        {
            // Cast throws if the first control holds anything other than tiles.
            return form.Controls[0].Controls.Cast<CameraVideoControl>().ToArray();
        }

        static string State(CameraVideoControl tile)
        {
            return tile.Controls["lblState"].Text;
        }

        static void Close(Form1 form)
        {
            // GetField returns null if the field vc is renamed, and GetValue then throws. The
            // session is disposed before the form itself.
            var vc = (TorriRa.VideoCaps)typeof(Form1).GetField("vc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            if (vc != null) vc.Dispose();
            form.Dispose();
        }

        static void PumpUntil(Func<bool> done)
        {
            // Checks at most 200 times, 25 ms apart, about 5 s in all, and DoEvents runs queued
            // window messages on this thread between checks. On timeout it returns quietly, so the
            // next assertion reports the failure.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
        }

        [Fact]
        public void Start_ShowsOneTilePerCameraWithItsPreviewState()
        {
            Form1 form = Start("{ip:127.0.0.1,port:8000,userName:admin,password:12345,formWidth:800,formHeight:600," +
                               "hkCamera:[{cameraUuid:cam1,cameraName:大门},{cameraUuid:cam2,cameraName:停车场},{cameraUuid:cam9,cameraName:后门}]}");
            try
            {
                Assert.Equal(new System.Drawing.Size(800, 600), form.Size);
                CameraVideoControl[] tiles = Tiles(form);
                Assert.Equal(new[] { "大门", "停车场", "后门" }, tiles.Select(t => t.Controls["lblName"].Text));
                // Three tiles share the panel width with integer division: a 784-pixel panel gives
                // 784 / 3 = 261, and 261 − 18 = 243.
                Assert.Equal(form.Controls[0].Width / 3 - 18, tiles[0].Width);

                PumpUntil(() => tiles.All(t => State(t) != "正在连接"));
                // cam9 is not in the platform file, so its tile is expected to end in 预览失败 while
                // the two known cameras start.
                Assert.Equal(new[] { "预览已开始", "预览已开始", "预览失败" }, tiles.Select(State));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void Start_GivesASingleCameraThePanelHeight()
        {
            Form1 form = Start("{ip:127.0.0.1,port:8000,userName:admin,password:12345,formWidth:600,formHeight:400," +
                               "hkCamera:[{cameraUuid:cam2,cameraName:停车场}]}");
            try
            {
                CameraVideoControl tile = Tiles(form).Single();
                // With one camera the tile takes the panel height less 6, instead of being sized
                // from a third of the width.
                Assert.Equal(form.Controls[0].Height - 6, tile.Height);
                PumpUntil(() => State(tile) != "正在连接");
                Assert.Equal("预览已开始", State(tile));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
