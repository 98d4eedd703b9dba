using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace AODD.Tests {
	public class UpdateCheckerTests {
		/// <summary>
		/// Asks a server on a free port of this machine, and records what the user would be told
		/// instead of showing a message box.
		/// </summary>
		private class Recorder : UpdateChecker {
			public int Port;
			public List<string> Told = new List<string>();
			protected override string Url {
				get { return "http://127.0.0.1:" + Port + "/version"; }
			}
			protected override void tell(string newest, string running) {
				Told.Add(newest + " > " + running);
			}
		}

		/// <summary>
		/// The server answers with the text given; null means no server at all.
		/// </summary>
		private static List<string> check(string answer) {
			Recorder checker = new Recorder();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			checker.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener server = new HttpListener();
			if(answer != null) {
				server.Prefixes.Add("http://127.0.0.1:" + checker.Port + "/");
				server.Start();
				server.BeginGetContext(result => {
					HttpListenerContext context = server.EndGetContext(result);
					byte[] body = Encoding.ASCII.GetBytes(answer);
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}, null);
			}
			Assert.True(checker.check("1.02").Join(20000));
			if(answer != null) {
				server.Close();
			}
			return checker.Told;
		}

		[Fact]
		public void NewerVersionIsTold() {
			Assert.Equal(new[] { "9.99 > 1.02" }, check("9.99\n"));
		}

		[Fact]
		public void SameVersionUnreachableSiteOrNoNumberIsNotTold() {
			Assert.Empty(check("1.02"));
			Assert.Empty(check(null));
			Assert.Empty(check("<html>moved</html>"));
		}
	}
}
