using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using FENTEVEX.Server;
using FENTEVEX.StandIn;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENTEVEX.Tests
{
    /// <summary>
    /// One server replacement on a free loopback port and one phone for the whole run: App's
    /// static fields and Device are shared, so the tests run one at a time.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        readonly WebApplication server;

        public AppFixture()
        {
            server = ContentServer.Build(new[] { "--urls", "http://127.0.0.1:0" }, Path.Combine(AppContext.BaseDirectory, "data.json"));
            server.StartAsync().GetAwaiter().GetResult();
            Url = server.Urls.First() + "/";
            Phone = new Phone(Output);
        }

        public string Url { get; }

        public StringWriter Output { get; } = new StringWriter();

        public Phone Phone { get; }

        public void Dispose()
        {
            server.StopAsync().GetAwaiter().GetResult();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// Drives the app as a person does through the start's stand-in: launch, then taps, picks and
    /// typing on the page on top, each followed by waiting for the app to settle.
    /// </summary>
    [Collection("app")]
    public abstract class AppTest
    {
        protected readonly AppFixture Fixture;

        protected AppTest(AppFixture fixture)
        {
            Fixture = fixture;
        }

        protected Page Top => Fixture.Phone.Top;

        /// <summary>
        /// What the page on top shows.
        /// </summary>
        protected string Screen => Renderer.Describe(Top);

        /// <summary>
        /// What was printed since the launch: alerts, web view scripts, blocked links.
        /// </summary>
        protected string Output => Fixture.Output.ToString();

        /// <summary>
        /// The one element of that kind on the page on top.
        /// </summary>
        protected T Find<T>() where T : Element
        {
            return Renderer.Elements(Top).OfType<T>().Single();
        }

        protected void Start(string server = null)
        {
            Fixture.Output.GetStringBuilder().Clear();
            Fixture.Phone.Launch(server ?? Fixture.Url);
            Settle();
            Assert.IsType<MainPage>(Top);
        }

        protected void Settle()
        {
            Assert.True(Fixture.Phone.Settle(), "the app did not settle in time");
        }

        protected void Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Fixture.Phone.Do(command);
                Settle();
            }
        }

        /// <summary>
        /// Opens a page that no menu leads to, as the app's own code pushes a page.
        /// </summary>
        protected void Open(Page page)
        {
            Top.Navigation.PushAsync(page);
            Settle();
        }

        protected static string Unused()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        /// <summary>
        /// Fills in the complaint form on top; the sum is answered from what the page asks, or as
        /// answer gives from the right result.
        /// </summary>
        protected void FillComplaint(string name, string phone, string mail, string text, Func<int, string> answer = null)
        {
            Do($"type Name {name}", $"type Phone {phone}", $"type Mail {mail}", $"type Comp {text}");
            var sum = Regex.Match(Screen, @"(\d+) \+ (\d+)");
            var result = int.Parse(sum.Groups[1].Value) + int.Parse(sum.Groups[2].Value);
            Do($"type Result {(answer ?? (right => right.ToString()))(result)}");
        }
    }
}
