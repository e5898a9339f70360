using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ixraVel;

// The program as a fresh process starts it, for every test that opens the main window: its shipped data
// folders beside its executable (Application.StartupPath, the test host's folder under the runner), no
// settings written by an earlier run, and its shared lists and project as the first window finds them.
static class Programma
{
    static Programma()
    {
        // Mono's file dialog reopens the folder it kept from an earlier run, and hangs when that folder is gone
        string mwf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config");
        if (File.Exists(mwf)) File.Delete(mwf);
        string prog = Application.StartupPath, bin = AppDomain.CurrentDomain.BaseDirectory;
        if (Path.GetFullPath(prog).TrimEnd('/') == Path.GetFullPath(bin).TrimEnd('/')) return;
        foreach (string d in new[] { "files", "demo", "help" })
            foreach (string f in Directory.GetFiles(Path.Combine(bin, d), "*", SearchOption.AllDirectories))
            {
                string t = Path.Combine(prog, f.Substring(bin.Length).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(t));
                File.Copy(f, t, true);
            }
        File.Delete(Path.Combine(prog, "config.xml"));
        foreach (string f in Directory.GetFiles(Path.Combine(prog, "files"), "*Utente.xml")) File.Delete(f);
    }

    // frmMain as Program.Main makes it (with joints or a structure left, a new window would ask to save them)
    public static frmMain Avvia()
    {
        frmMain.unioni.Clear();
        frmMain.capriate.Clear();
        frmMain.aste_legno.Clear();
        frmMain.Pareti_PF.Clear();
        frmMain.VerificaAutomatica = false;
        frmMain.Progetto = new clProgetto();
        return new frmMain(new string[0]);
    }

    // A fresh working folder for the project, the one the folder dialog would give.
    public static string Cartella(string nome)
    {
        string dir = Path.Combine(Path.GetTempPath(), "ixraVel_" + nome + "_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return frmMain.Progetto.DirWork = dir;
    }

    // The program's boxes answered as they open: the captions given get Yes, every other box "altre";
    // the captions seen are kept. One answering timer at a time; a test's Dispose stops it (Ferma).
    static Timer risposte;
    public static List<string> Rispondi(DialogResult altre, params string[] si)
    {
        Ferma();
        var visti = new List<string>();
        var t = risposte = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                visti.Add(f.Text);
                f.DialogResult = si.Contains(f.Text) ? DialogResult.Yes : altre;
            }
        };
        t.Start();
        return visti;
    }
    public static void Ferma() { risposte?.Dispose(); risposte = null; }

    // The program's members reached as its own code reaches them, private ones too: a method called (its overload by the
    // arguments' types), a field read, the tree's nodes each with those below it.
    public const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
    public static object Call(object o, string name, params object[] a)
    {
        MethodInfo m = o.GetType().GetMethods(BF).First(x => x.Name == name && x.GetParameters().Length == a.Length
            && x.GetParameters().Zip(a, (p, v) => v == null || p.ParameterType.IsInstanceOfType(v)).All(ok => ok));
        try { return m.Invoke(o, a); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }
    public static T Get<T>(object o, string name) { return (T)o.GetType().GetField(name, BF).GetValue(o); }
    public static IEnumerable<TreeNode> Nodi(TreeNodeCollection c) { foreach (TreeNode n in c) { yield return n; foreach (TreeNode m in Nodi(n.Nodes)) yield return m; } }
}
