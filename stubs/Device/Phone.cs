// Stand-in for the phone that runs the app (what the Android head's activity does), not a real
// device: it installs the stand-in platform, starts the app on one UI loop, and takes the
// person's finger as commands read one a line: tap NAME, pick NAME N, type NAME TEXT, back.
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FENTEVEX.StandIn
{
    public sealed class Phone
    {
        public const string DefaultServer = "http://127.0.0.1:8055/";

        static readonly TimeSpan SettleTimeout = TimeSpan.FromSeconds(30);

        readonly UiLoop loop = new UiLoop();
        readonly TextWriter output;

        public Phone(TextWriter output)
        {
            this.output = output;
            Renderer = new Renderer(output);
            loop.AfterWork += Renderer.Update;
            Device.PlatformServices = new StandInPlatform(loop);
            Device.Info = new StandInDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, StandInSystemResources>();
        }

        public Renderer Renderer { get; }

        public Page Top => Renderer.Top;

        public static int Main(string[] args)
        {
            var phone = new Phone(Console.Out);
            phone.Launch(Environment.GetEnvironmentVariable("FENTEVEX_SERVER") ?? DefaultServer);
            phone.Settle();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                phone.Do(line);
                phone.Settle();
            }
            return 0;
        }

        /// <summary>
        /// Starts a new App on this thread, reading the content server at the given address.
        /// </summary>
        public void Launch(string server)
        {
            loop.Enter();
            App.ScreenWidth = (int)Renderer.Screen.Width;
            App.ScreenHeight = (int)Renderer.Screen.Height;
            App.db_pre = App.xls_pre = server.EndsWith("/") ? server : server + "/";
            Renderer.Reset();
            Application.Current = new App();
            Renderer.Update();
            Renderer.Print();
        }

        /// <summary>
        /// Runs the UI loop until the app has settled, then prints the page on top if it changed.
        /// False when the app did not settle in time.
        /// </summary>
        public bool Settle()
        {
            Renderer.Update();
            var settled = loop.RunUntilSettled(SettleTimeout);
            Renderer.Print();
            return settled;
        }

        /// <summary>
        /// One command of the person's finger, on the page on top.
        /// </summary>
        public void Do(string command)
        {
            var words = command.Trim().Split(new[] { ' ' }, 3);
            var name = words.Length > 1 ? words[1] : "";
            var target = Renderer.Names(Top).FirstOrDefault(pair => pair.Value == name).Key
                ?? Renderer.Elements(Top).OfType<Button>().FirstOrDefault(button => button.Text == name);
            switch (words[0])
            {
                case "tap" when target is Button button && !button.IsEnabled:
                    output.WriteLine(name + " is disabled");
                    break;
                case "tap" when target is Button button:
                    button.SendClicked();
                    break;
                case "tap" when target is ImageButton imageButton:
                    imageButton.SendClicked();
                    break;
                case "pick" when words.Length == 3 && int.TryParse(words[2], out var index) && target is Picker picker:
                    picker.SelectedIndex = index;
                    break;
                case "pick" when words.Length == 3 && int.TryParse(words[2], out var row) && target is ListView list
                    && row >= 0 && row < list.TemplatedItems.Count:
                    list.NotifyRowTapped(row, null);
                    break;
                case "type" when target is InputView input:
                    input.Text = words.Length == 3 ? words[2] : "";
                    break;
                case "back":
                    if (!Renderer.Window().SendBackButtonPressed())
                        output.WriteLine("back: leaves the app");
                    break;
                default:
                    output.WriteLine("unknown: " + command);
                    break;
            }
        }
    }
}
