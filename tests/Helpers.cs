using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using GalvoZa.BMXNet;
using GalvoZa.Model;
using GalvoZa.Xo.Components.ASQ;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Asq.Tests
{
    static class Helpers
    {
        /// <summary>A fresh copy of the sample data file, so saving leaves the tracked one alone.</summary>
        public static string CopyOfSampleData()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.xml"), path);
            return path;
        }

        public static Session SessionOn(string dfn, DateTime? visit)
        {
            Session session = new Session();
            session.Context.Patient = new Patient(dfn);
            session.Context.Visit = visit.HasValue ? new Visit(visit.Value, true, false) : null;
            return session;
        }

        public static AsqProfile ProfileOf(string dataFile, string dfn, DateTime? visit)
        {
            AsqProfile profile = new AsqProfile();
            profile.CreateOn(SessionOn(dfn, visit).Context, new BMXNetSession(dataFile));
            profile.FetchResults();
            return profile;
        }

        /// <summary>
        /// Runs anAction while a timer closes each message box it opens and hands every other new
        /// form to aDriver; returns the boxes as "caption: text". Under Mono a message box or a
        /// modal dialog would otherwise block the test.
        /// </summary>
        public static List<string> Driving(Action anAction, Action<Form> aDriver = null)
        {
            List<string> seen = new List<string>();
            Exception failure = null;
            List<Form> driven = new List<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        seen.Add(form.Text + ": " + text.GetValue(form));
                        form.Close();
                    }
                    else if (!driven.Contains(form) && form.Visible)
                    {
                        driven.Add(form);
                        Form driving = form;
                        // Later, not in this tick: a box the driver opens needs the timer to tick again.
                        form.BeginInvoke(new MethodInvoker(delegate
                        {
                            try
                            {
                                aDriver(driving);
                            }
                            catch (Exception exception)
                            {
                                failure = exception;
                                driving.Close();
                            }
                        }));
                    }
                }
            };
            timer.Start();
            try
            {
                anAction();
                Pump();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
            {
                throw new Exception("Driving a form failed", failure);
            }
            return seen;
        }

        public static void Pump(int times = 20)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
