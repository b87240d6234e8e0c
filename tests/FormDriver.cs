/*
 * Two helpers for UI tests. MoverFormTest gives each test a shown 700 by 500 form at the screen
 * origin with a Mover on it, and disposes the form with the test instance. FormDriver opens
 * demonstration forms at the same origin and feeds them mouse events by calling their own
 * OnMouseDown, OnMouseMove and OnMouseUp through reflection. It also reads private fields by name
 * and deletes registry subkeys. Drag sends a single move, straight to the end point.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace UserDrivenApplications.Tests
{
	// A shown empty form with a Mover, for tests that drive the library's objects as the forms do.
	public abstract class MoverFormTest : IDisposable
	{
		protected Form form = new Form ();
		protected Mover mover;

		protected MoverFormTest ()
		{
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point (0, 0);
			form.ClientSize = new Size (700, 500);
			mover = new Mover (form);
			form.Show ();
			// Lets the form handle its pending show and layout messages before a test touches it.
			Application.DoEvents ();
		}

		public void Dispose () { form.Dispose (); }
	}

	// Drives a demonstration form as a user would: its own mouse handlers, its own load and close.
	static class FormDriver
	{
		public static void Mouse (Form form, string handler, MouseButtons button, Point pt, int clicks = 1)
		{
			// Looks the handler up by name with the (object, MouseEventArgs) signature, public or
			// not. If the form has no such method, mi is null and Invoke throws.
			MethodInfo mi = form.GetType ().GetMethod (handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
				null, new Type [] { typeof (object), typeof (MouseEventArgs) }, null);
			// The form itself is passed as sender, with a wheel delta of 0.
			mi.Invoke (form, new object [] { form, new MouseEventArgs (button, clicks, pt.X, pt.Y, 0) });
		}

		public static void Click (Form form, Point pt, MouseButtons button = MouseButtons.Left)
		{
			Mouse (form, "OnMouseDown", button, pt);
			Mouse (form, "OnMouseUp", button, pt);
		}

		public static void Drag (Form form, Point ptFrom, Point ptTo, MouseButtons button = MouseButtons.Left)
		{
			Mouse (form, "OnMouseDown", button, ptFrom);
			Mouse (form, "OnMouseMove", button, ptTo);
			Mouse (form, "OnMouseUp", button, ptTo);
		}

		public static T Open<T> (Func<T> create) where T : Form
		{
			T form = create ();
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point (0, 0);
			form.Show ();
			// Lets the form process its load and show messages before the caller reads its fields.
			Application.DoEvents ();
			return form;
		}

		public static object Field (object obj, string name)
		{
			// Takes instance fields only, public or private; a misspelt name makes GetField return
			// null and the call throw.
			return obj.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue (obj);
		}

		public static void DeleteKey (string key)
		{
			// With false, a missing key is not an error, so tests can delete before and after
			// without checking first.
			Registry.CurrentUser.DeleteSubKeyTree (key, false);
		}
	}
}
