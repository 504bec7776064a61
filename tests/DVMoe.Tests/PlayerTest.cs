using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DVMoe.Forms;
using Xunit;

// Windows Forms wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DVMoe.Tests
{
	/// <summary>
	/// Base of the tests: a temporary folder for clips and for the settings file, MainForm made
	/// and shown as the program does it, and reflection to reach its handlers and fields.
	/// </summary>
	public abstract class PlayerTest : IDisposable
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		protected readonly string Folder;
		protected MainForm Form;
		private readonly TextWriter error = Console.Error;
		private readonly StringWriter standIn = new StringWriter();
		private readonly System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
		private string strayDialog;

		protected PlayerTest()
		{
			Folder = Path.Combine(Path.GetTempPath(), "dvmoe-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			// Under Mono the application-data folder follows XDG_CONFIG_HOME.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
			Console.SetError(standIn);

			// A dialog that no test answers would hold the run for ever: it is closed after ten
			// seconds and the test fails.
			watchdog.Interval = 10000;
			watchdog.Tick += delegate {
				foreach(Form form in Application.OpenForms) {
					if(form.Modal) {
						strayDialog = form.Text;
						form.Close();
						return;
					}
				}
			};
			watchdog.Start();
		}

		/// <summary>The lines the DirectShow stand-in wrote so far.</summary>
		protected string StandIn
		{
			get { return standIn.ToString(); }
		}

		/// <summary>Writes the headers of a RIFF AVI file: 10 frames a second, 'frames' long.</summary>
		protected string Avi(string name, int width = 320, int height = 240, int frames = 50)
		{
			string path = Path.Combine(Folder, name);
			string[] streams = { "vids", "auds" };
			int strl = 4 + 8 + 56;
			int hdrl = 4 + 8 + 56 + streams.Length * (8 + strl);
			using(BinaryWriter writer = new BinaryWriter(File.Create(path))) {
				writer.Write(Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(4 + 8 + hdrl + 12);
				writer.Write(Encoding.ASCII.GetBytes("AVI LIST"));
				writer.Write(hdrl);
				writer.Write(Encoding.ASCII.GetBytes("hdrlavih"));
				writer.Write(56);
				foreach(int value in new int[] { 100000, 0, 0, 0, frames, 0, streams.Length, 0, width, height, 0, 0, 0, 0 })
					writer.Write(value);
				foreach(string type in streams) {
					writer.Write(Encoding.ASCII.GetBytes("LIST"));
					writer.Write(strl);
					writer.Write(Encoding.ASCII.GetBytes("strlstrh"));
					writer.Write(56);
					writer.Write(Encoding.ASCII.GetBytes(type));
					writer.Write(new byte[52]);
				}
				writer.Write(Encoding.ASCII.GetBytes("LIST"));
				writer.Write(4);
				writer.Write(Encoding.ASCII.GetBytes("movi"));
			}
			return path;
		}

		/// <summary>Makes and shows MainForm as Main does, so that Load runs.</summary>
		protected MainForm Start(params string[] args)
		{
			Form = new MainForm(args);
			Form.Show();
			Pump(100);
			return Form;
		}

		/// <summary>Calls one of MainForm's handlers, (null, EventArgs.Empty) unless given.</summary>
		protected void Call(string handler, params object[] args)
		{
			Invoke(Form, handler, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
		}

		/// <summary>Presses a key on the form, through its KeyDown handler.</summary>
		protected void Key(Keys key)
		{
			Call("OnKeyDown", Form, new KeyEventArgs(key));
		}

		/// <summary>
		/// Presses a key as the runtime does before KeyDown and the menus: a WM_KEYDOWN through the
		/// focused control's ProcessCmdKey.
		/// </summary>
		protected void CommandKey(Keys keyData)
		{
			Control focused = Form.ActiveControl ?? Form;
			Message msg = Message.Create(focused.Handle, 0x0100, (IntPtr) (int) (keyData & Keys.KeyCode), IntPtr.Zero);
			Invoke(focused, "ProcessCmdKey", msg, keyData);
		}

		/// <summary>Calls a method of any object, by name, whatever its access.</summary>
		protected static object Invoke(object target, string method, params object[] args)
		{
			for(Type type = target.GetType(); type != null; type = type.BaseType) {
				foreach(MethodInfo info in type.GetMethods(Any | BindingFlags.DeclaredOnly)) {
					if(info.Name == method && info.GetParameters().Length == args.Length)
						return info.Invoke(target, args);
				}
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}

		/// <summary>A field of MainForm, whatever its access.</summary>
		protected T Field<T>(string name)
		{
			return (T) typeof(MainForm).GetField(name, Any).GetValue(Form);
		}

		protected void SetField(string name, object value)
		{
			typeof(MainForm).GetField(name, Any).SetValue(Form, value);
		}

		/// <summary>Lets the message loop and the WinForms timers run for a while.</summary>
		protected static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			do {
				Application.DoEvents();
				Thread.Sleep(5);
			} while(DateTime.Now < end);
		}

		/// <summary>
		/// Runs 'action' on the first open form that 'match' accepts, from a WinForms timer, so that
		/// it reaches a modal dialog or a message box that a handler is about to show.
		/// </summary>
		protected static void WhenOpen(Func<Form, bool> match, Action<Form> action)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				foreach(Form form in Application.OpenForms) {
					if(form.Visible && match(form)) {
						timer.Dispose();
						action(form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>A control of a form by its name.</summary>
		protected static T Find<T>(Form form, string name) where T : Control
		{
			return (T) form.Controls.Find(name, true)[0];
		}

		public void Dispose()
		{
			watchdog.Stop();
			watchdog.Dispose();
			if(Form != null) {
				Field<NotifyIcon>("notifyIcon").Dispose();
				Form.Dispose();
			}
			Console.SetError(error);
			Directory.Delete(Folder, true);
			Assert.Null(strayDialog);
		}
	}
}
