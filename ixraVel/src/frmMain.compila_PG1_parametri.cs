/*
 * Fills the property grid PG1 with editable rows built from a list of clParametro objects, showing
 * only those whose pg field is nonzero. Both methods first scan the list and return early if
 * nothing qualifies, then add one row per qualifying parameter. A row becomes an enum item with
 * choices when opzioni is set, and a string item otherwise. A new category is opened whenever
 * categoria differs from the previous row's. The second method also filters by livello and can
 * fill a category passed in by the caller.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Net.Security;




using XtremePropertyGrid;


namespace ixraVel
{
    // ***************************
    // ********** FORM ***********
    // ***************************
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void compila_PG1_parametri(ref List<clParametro> Parametri, string tag)
        {
            string categ = "";
            string opz = "";
            string titolo;
            string UM;

            int pgcount = 0;
            int i;

            // vedo se ci sono parametri con opzione pg non a 0
            foreach (clParametro a in Parametri)
                if (a.pg != 0)
                { pgcount++; break; }
            // With no visible parameter the method returns before any category is added, so the
            // grid gets no empty "parametri vari" heading.
            if (pgcount == 0)
                return;

            pgcount = 0;
            PropertyGridItem Categ;
            Categ = PG1.AddCategory("parametri vari");
            categ = "parametri vari";

            PropertyGridItem Item;
            foreach (clParametro a in Parametri)
            {
                if (a.pg != 0)
                {
                    titolo = a.titolo;
                    UM = ""; opz = "";
                    if (a.UM.Length > 0)
                        UM = " [" + a.UM + "]";
                    // Only consecutive rows are grouped: a categoria that comes back after another
                    // one opens a second category with the same caption.
                    if (a.categoria != categ)
                    {
                        categ = a.categoria;
                        Categ = PG1.AddCategory(categ);
                        Categ.Expanded = true;
                    }
                    if (a.opzioni != null)
                    {
                        // Each row of opzioni is one choice, with column 1 passed first to
                        // Constraints.Add and column 0 second; the description lists them as "col0
                        // : col1".
                        Item = Categ.AddChildItem(PropertyItemType.PropertyItemEnum, titolo + UM, a.value);
                        for (i = 0; i < a.opzioni.GetLength(0); i++)
                        {
                            Item.Constraints.Add(a.opzioni[i, 1], a.opzioni[i, 0]);
                            opz += "\n " + a.opzioni[i, 0] + " : " + a.opzioni[i, 1] + ";";
                        }
                        // The value is set again once the constraint list is filled.
                        Item.Value = a.value;
                    }
                    else
                        Item = Categ.AddChildItem(PropertyItemType.PropertyItemString, titolo + UM, a.value);

                    // Once defaulted to "param", tag keeps that value for every later row.
                    if (tag == "")
                        tag = "param";
                    Item.Tag = tag + "|" + a.tag;
                    Item.Description = a.descrizione + " " + UM + " " + opz;
                }
            }
            // Only the category current at the end is expanded here; earlier ones were expanded
            // when they were created.
            Categ.Expanded = true;
        }

        private void compila_PG1_add_parametri(ref List<clParametro> Parametri, string tag, 
            string livelli, string livelli_esclusi, PropertyGridItem Categ)
        {
            string categ = "";
            string opz = "";
            string titolo;
            string UM;

            int pgcount = 0;
            int i;

            // vedo se ci sono parametri con opzione pg non a 0
            foreach (clParametro a in Parametri)
                if (a.pg != 0)
                    if (livelli == "" || livelli.Contains(a.livello.ToString()))
                        if (livelli != "" || !livelli_esclusi.Contains(a.livello.ToString()))
                        {
                            pgcount++; break;
                        }
            if (pgcount == 0)
                return;

            // A caller-supplied category is reused, so the first rows land in it rather than in a
            // new heading.
            if(Categ == null)
               Categ = PG1.AddCategory("parametri vari");
            // Reset because the counter now marks the first row that passes the filters, which is
            // used just below.
            pgcount = 0;

            PropertyGridItem Item;
            foreach (clParametro a in Parametri)
            {
                if (a.pg != 0)
                    if (livelli == "" || livelli.Contains(a.livello.ToString()))
                        if (livelli != "" || !livelli_esclusi.Contains(a.livello.ToString()))
                        {

                            pgcount++;
                            // The first shown row renames the starting category to its own
                            // non-empty categoria, so no extra heading is opened for it.
                            if (Categ.Caption != a.categoria && a.categoria != "" && pgcount == 1)
                            { Categ.Caption = a.categoria; categ = a.categoria; }
                            titolo = a.titolo;
                            UM = ""; opz = "";
                            if (a.UM.Length > 0)
                                UM = " [" + a.UM + "]";
                            if (a.categoria != categ)
                            {
                                categ = a.categoria;
                                // The category being left is expanded before the next one replaces
                                // it in Categ.
                                Categ.Expanded = true;
                                Categ = PG1.AddCategory(categ);
                                Categ.Expanded = true;
                            }
                            if (a.opzioni != null)
                            {
                                Item = Categ.AddChildItem(PropertyItemType.PropertyItemEnum, titolo + UM, a.value);
                                for (i = 0; i < a.opzioni.GetLength(0); i++)
                                {
                                    Item.Constraints.Add(a.opzioni[i, 1], a.opzioni[i, 0]);
                                    opz += "\n " + a.opzioni[i, 0] + " : " + a.opzioni[i, 1] + ";";
                                }
                                Item.Value = a.value;
                            }
                            else
                                Item = Categ.AddChildItem(PropertyItemType.PropertyItemString, titolo + UM, a.value);

                            if (tag == "")
                                tag = "param";
                            Item.Tag = tag + "|" + a.tag;
                            Item.Description = a.descrizione + " " + UM + " " + opz;
                        }
            }
            Categ.Expanded = true;
        }
    }

}
