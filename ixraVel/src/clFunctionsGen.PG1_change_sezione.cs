/*
 * Applies a single property-grid edit to one of three objects: a cross-section, a
 * reinforced-concrete member together with its joint, or an aluminium material. It also restores
 * the expanded or collapsed state of grid categories from a saved file. Each change method picks a
 * branch from the edited key (voce), converts the text value, checks its range and writes the
 * matching field. Each change method returns a token that tells the caller what refresh to do
 * next: "" means nothing extra, "compila_PG1" means rebuild the grid, and "update_TV" is returned
 * for name and description edits on the member. In the change methods, an exception anywhere in
 * the update is caught, shown in an error message box and turns into an empty return.
 */
namespace ixraVel
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    #endregion

    internal partial class clFunctionsGen
    {


        /// <summary>
        /// The edited key arrives as voce, and the new text is read from e.item.Value. The value
        /// argument is not read in this method. The result is "" on success, or "compila_PG1" when
        /// a geometric field gets a negative value. For the other numeric fields, a negative entry
        /// is undone by writing the previous value back into the grid cell. Any early return also
        /// skips the final recalculation call.
        /// </summary>
        public static string PG1_change_sezione(ref clSezione sezione, string voce, object value, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            // With no section there is nothing to update, so the caller gets "" and no refresh.
            if (sezione == null) { return ""; }

            string ret = "";

            // Keys can arrive with a "sezione." prefix, for example "sezione.b". Stripping it lets
            // the switch match the bare field name "b".
            voce = voce.Replace("sezione.", "");

            double v = 0;
            double v0 = 0;

            // The unit factor comes from the unit tag in the grid item's caption. The entered
            // number is multiplied by it before storing, and a stored value is divided by it when
            // restoring the cell. The factors (10 per cm, 1000 per m, raised to the tag's power)
            // put every value into a base length unit that is one tenth of a centimetre.
            double scal;
            try
            {

                scal = 1;
                // Each tag is searched with its closing bracket, so "[cm]" does not match a
                // caption that holds "[cm2]". A caption with no tag keeps the factor 1. For
                // example, "Area [cm2]" gives scal = 100, so an entry of 12.5 is stored as 1250.
                if (e.item.Caption.Contains("[cm]")) { scal = 10; }
                if (e.item.Caption.Contains("[m]")) { scal = 1000; }
                if (e.item.Caption.Contains("[cm2]")) { scal = Math.Pow(10, 2); }
                if (e.item.Caption.Contains("[m2]")) { scal = Math.Pow(1000, 2); }
                if (e.item.Caption.Contains("[cm3]")) { scal = Math.Pow(10, 3); }
                if (e.item.Caption.Contains("[m3]")) { scal = Math.Pow(1000, 3); }
                if (e.item.Caption.Contains("[cm4]")) { scal = Math.Pow(10, 4); }
                if (e.item.Caption.Contains("[m4]")) { scal = Math.Pow(1000, 4); }

                switch (voce)
                {

                    // The type is an integer code taken as it is, with no unit scaling or range
                    // check.
                    case "tipo":
                        sezione.tipo = func_converti_string_to_int(e.item.Value.ToString());
                        break;
                    case "d":
                        // For d, a negative value returns "compila_PG1" without assigning. Zero is
                        // accepted.
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v < 0)
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        else
                        {
                            sezione.d = v;
                        }
                        break;
                    case "b":
                        // The old width is captured as text before it is overwritten, because the
                        // description edit further down searches for that exact old text.
                        string prev_val = sezione.b.ToString();
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {



                            // v0 is half the change in width, so each side of the outline moves by
                            // the same amount. For example, going from b = 200 to 300 gives v0 =
                            // 50.
                            v0 = (v - sezione.b) * 0.5;
                            sezione.b = v;

                            // If there is no outline list, the method returns "" right after
                            // storing the new width. It does not rebuild the outline and does not
                            // run the recalculation at the end.
                            if (sezione.Pline_ext == null) { return ""; }
                            // An empty outline list is first filled by imposta_Pline. The null
                            // check is then repeated before the list is indexed.
                            if (sezione.Pline_ext.Count == 0) { sezione.imposta_Pline(); }
                            if (sezione.Pline_ext == null) { return ""; }

                            if (sezione.Pline_ext.Count > 0)
                            {
                                // Only the first polyline in Pline_ext is moved, and each point
                                // array is changed in place.
                                foreach (double[] pt in sezione.Pline_ext[0])
                                {
                                    // Each x coordinate moves away from zero by v0, following its
                                    // own sign. With v0 = 50, x = -100 becomes -150 and x = 100
                                    // becomes 150. A point with x = 0 stays where it is, because
                                    // Math.Sign returns 0 for it.
                                    pt[0] = pt[0] + System.Math.Sign(pt[0]) * v0;

                                }
                            }

                            // The name is rebuilt completely from the current width and height,
                            // which replaces any name typed by hand.
                            sezione.nome = "sez " + sezione.b.ToString() + "x" + sezione.h.ToString();
                            // Every occurrence of the old width followed by "x" is replaced. For
                            // example, "HEA 200x300" becomes "HEA 250x300" after b changes from
                            // 200 to 250. If the old text is not present, the description stays
                            // unchanged.
                            sezione.descrizione = sezione.descrizione.Replace(prev_val + "x", sezione.b.ToString() + "x");




                        }
                        else
                        {
                            // A negative width is rejected without touching the section, and the
                            // caller is asked to rebuild the grid.
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "h":
                        // The old height text is kept so it can be found in the description after
                        // h is overwritten.
                        string str_h = sezione.h.ToString();
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {



                            // v0 is half the change in height, so the top and bottom edges each
                            // move by the same amount.
                            v0 = (v - sezione.h) * 0.5;
                            sezione.h = v;

                            // These null and empty checks behave the same way as in the width
                            // branch.
                            if (sezione.Pline_ext == null) { return ""; }
                            if (sezione.Pline_ext.Count == 0) { sezione.imposta_Pline(); }
                            if (sezione.Pline_ext == null) { return ""; }

                            if (sezione.Pline_ext.Count > 0)
                            {
                                foreach (double[] pt in sezione.Pline_ext[0])
                                {
                                    // Only the y coordinate (index 1) moves here, away from zero
                                    // by its sign. Points that lie on y = 0 do not move.
                                    pt[1] = pt[1] + System.Math.Sign(pt[1]) * v0;

                                }
                            }

                            // The height branch builds its name with "sez. ", while the width
                            // branch uses "sez ". The resulting name therefore depends on which
                            // dimension was edited last.
                            sezione.nome = "sez. " + sezione.b.ToString() + "x" + sezione.h.ToString();
                            // The search text is "x" followed by the old height, so only the part
                            // after the "x" is rewritten. For example, "200x300" with h going from
                            // 300 to 400 becomes "200x400".
                            sezione.descrizione = sezione.descrizione.Replace("x" + str_h, "x" + sezione.h.ToString());

                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    // From s through t, every branch works the same way: multiply by the unit
                    // factor, store the value if it is zero or more, and otherwise return
                    // "compila_PG1" with the field unchanged.
                    case "s":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.s = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "a":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.a = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "e":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.e = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "e1":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.e1 = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "i":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.i = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "l":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.l = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "l1":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.l1 = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "b1":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.b1 = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "r":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.r = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "r1":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.r1 = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;
                    case "t":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.t = v;
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }
                        break;


                    // Description and name are copied as plain text with no check. A later width
                    // or height edit rewrites the name and changes parts of the description.
                    case "descrizione":
                            sezione.descrizione = e.item.Value.ToString();
                        break;
                    case "nome":
                            sezione.nome = e.item.Value.ToString();

                        break;


                     
                    // The log_ fields and the section properties below follow a different pattern.
                    // A negative entry puts the stored value back into the grid cell, converted to
                    // the caption's unit, and returns "" so the grid is not rebuilt. For example,
                    // a stored value of 2500 under a "[cm2]" caption shows as 25.
                    case "log_Kc_sec":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.log_Kc_sec = v;                           
                        }
                        else
                        {
                            // Setting e.item.Value here changes the grid cell directly, so the
                            // rejected text disappears without a rebuild.
                            e.item.Value = (sezione.log_Kc_sec / scal).ToString();
                            return "";
                        }
                        break;
                    case "log_Kt_sec":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.log_Kt_sec = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.log_Kt_sec / scal).ToString();
                            return "";
                        }
                        break;
                    case "log_K_sld":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.log_K_sld = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.log_K_sld / scal).ToString();
                            return "";
                        }
                        break;
                    case "log_Acomp":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.log_Acomp = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.log_Acomp / scal).ToString();
                            return "";
                        }
                        break;
                    case "log_Aroll":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.log_Aroll = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.log_Aroll / scal).ToString();
                            return "";
                        }
                        break;
                    case "log_Atag":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.log_Atag = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.log_Atag / scal).ToString();
                            return "";
                        }
                        break;

                    // These two fields are integer codes stored without any range check.
                    case "classe_aw":
                        sezione.classe_aw = func_converti_string_to_int(e.item.Value.ToString());
                        break;
                    case "saldature":
                        sezione.saldature = func_converti_string_to_int(e.item.Value.ToString());
                        break;


                    case "U":
                        // U is the only numeric field that is not multiplied by the unit factor.
                        // Its value is stored and restored as entered.
                        v = func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.U = v;
                        }
                        else
                        {
                            e.item.Value = sezione.U.ToString();
                            return "";
                        }

                        break;                    
                    case "A":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.A = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.A / scal).ToString();
                            return "";
                        }
                     

                        break;
                    case "Jx":
                        // The second moment of area under a "[cm4]" caption uses scal = 10000. An
                        // entry of 8356 is stored as 83,560,000, and restoring it divides by the
                        // same factor.
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Jx = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Jx / scal).ToString();
                            return "";
                        }
                        
                        break;
                    case "Jy":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Jy = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Jy / scal).ToString();
                            return "";
                        }
                        

                        break;
                    case "Wx":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Wx = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Wx / scal).ToString();
                            return "";
                        }
                        
                        break;
                    case "Wy":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Wy = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Wy / scal).ToString();
                            return "";
                        }
                       
                        break;
                    case "Wt":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Wt = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Wt / scal).ToString();
                            return "";
                        }
                     
                        break;
                    case "Wt_pl":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Wt_pl = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Wt_pl / scal).ToString();
                            return "";
                        }
                      
                        break;
                    case "Wx_pl":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Wx_pl = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Wx_pl / scal).ToString();
                            return "";
                        }
                       
                        break;
                    case "Wy_pl":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Wy_pl = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Wy_pl / scal).ToString();
                            return "";
                        }
                      
                        break;
                    case "Iw":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Iw = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Iw / scal).ToString();
                            return "";
                        }
                       
                        break;
                    case "ix":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.ix = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.ix / scal).ToString();
                            return "";
                        }
                      
                        break;
                    case "iy":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.iy = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.iy / scal).ToString();
                            return "";
                        }
                       
                        break;
                    case "Ax":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Ax = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Ax / scal).ToString();
                            return "";
                        }
                       
                        break;
                    case "Ax_pl":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Ax_pl = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Ax_pl / scal).ToString();
                            return "";
                        }
                       
                        break;
                    case "Ay":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Ay = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Ay / scal).ToString();
                            return "";
                        }
                      
                        break;
                    case "Ay_pl":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Ay_pl = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Ay_pl / scal).ToString();
                            return "";
                        }
                        break;


                    // The four effective-dimension fields follow the same pattern: scale the
                    // value, store it if non-negative, otherwise restore the old value into the
                    // cell.
                    case "Lb_eff":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Lb_eff = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Lb_eff / scal).ToString();
                            return "";
                        }
                        break;
                    case "Lh_eff":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.Lh_eff = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.Lh_eff / scal).ToString();
                            return "";
                        }
                        break;
                    case "tb_eff":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.tb_eff = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.tb_eff / scal).ToString();
                            return "";
                        }
                        break;
                    case "th_eff":
                        v = scal * func_converti_string_to_db(e.item.Value.ToString());
                        if (v >= 0)
                        {
                            sezione.th_eff = v;
                        }
                        else
                        {
                            e.item.Value = (sezione.th_eff / scal).ToString();
                            return "";
                        }
                        break;



                }

                // The derived data is recalculated after any successful assignment, and also when
                // voce matched no case. It does not run after any of the early returns above.
                sezione.calcola_dati_sezione();

            }
            catch (Exception e0)
            { 

                // An error during conversion, outline editing or recalculation ends up here. The
                // method then returns the initial empty ret.
                MessageBox.Show("Impossibile aggiornare i valori della sezione:\n" + e0.Message, "asta c.a.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ret;
        }
        /// <summary>
        /// Unlike the section handler, this method reads the new value from the value argument. It
        /// uses e only in its signature. The unione argument may be null; when it is present,
        /// changes to the concrete class and strength are copied into the anchor bolts of its
        /// blocks. After the switch, any key of the form "param|name" also updates a generic
        /// parameter of the member.
        /// </summary>
        public static string PG1_change_astaCA(ref clAstaCA trave, string voce, object value,ref clUnione unione, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e  )
        {
            string ret = "";
            if (trave == null) { return ""; }


            try
            {

                switch (voce)
                {

                    // Name and description return "update_TV" right away, so the parameter lookup
                    // below is skipped for these keys.
                    case "descrizione":
                        trave.descrizione = value.ToString();
                        return "update_TV";
                    case "nome":
                        trave.nome = value.ToString();
                        return "update_TV";
                    case "cls_classe":
                        // After the class is set, "compila_PG1" is kept in ret and returned at the
                        // end, so the grid is rebuilt to show dependent values.
                        trave.cls_classe = func_converti_string_to_int(value.ToString());
                        ret = "compila_PG1";

                        if (unione != null)
                        {
                            // The anchor bolt of every anchorage block is given the member's
                            // concrete class. So is the bolt inside each plate block's anchorage,
                            // so all of them use the member's concrete.
                            foreach (clBloccoAncoraggio bloc in unione.BlocchiAncoraggio)
                            {
                                bloc.tirafondo.cls_classe = trave.cls_classe;
                            }

                            foreach (clBloccoPiastre bloc in unione.blocchiPiastre)
                            {
                                bloc.Ancoraggio.tirafondo.cls_classe = trave.cls_classe;
                            }
                        }

                        break;
                    case "cls_fck":
                        // The inner try has an empty catch. A conversion or propagation failure
                        // for fck is therefore ignored without any message, unlike the other keys.
                        // Bolts updated before the failure keep their new value.
                        try
                        {
                            trave.cls_fck = func_converti_string_to_db(value.ToString());
                            if (unione != null)
                            {
                                foreach (clBloccoAncoraggio bloc in unione.BlocchiAncoraggio)
                                {

                                    // The same strength value is copied into both kinds of block,
                                    // just as the class is copied above.
                                    bloc.tirafondo.fck = trave.cls_fck;
                                }

                                foreach (clBloccoPiastre bloc in unione.blocchiPiastre)
                                {

                                    bloc.Ancoraggio.tirafondo.fck = trave.cls_fck;
                                }
                            }
                        }
                        catch { }
                        break;

                    case "Rxy":
                        trave.Rxy = func_converti_string_to_db(value.ToString());
                        break;

                    case "b":
                        trave.b = func_converti_string_to_db(value.ToString());
                        break;
                    case "h":
                        trave.h = func_converti_string_to_db(value.ToString());
                        break;
                    case "esiste":
                        trave.esiste = func_converti_string_to_int(value.ToString());
                        break;

                    case "L":
                        trave.L = func_converti_string_to_db(value.ToString());
                        break;
                    case "Ry":
                        trave.Rxy = func_converti_string_to_db(value.ToString());
                        break;
                    case "colonna":
                        trave.colonna = func_converti_string_to_int(value.ToString());
                        break;
                }

                // This check runs for every key, including those already handled by the switch.
                // The switch compares whole keys, so a key like "param|b" is handled only here and
                // never in the "b" case.
                if (voce.Contains("param|"))
                {
                    if (voce.Split('|').Length < 2) { return ""; }

                    // The parameter name is the text after the first "|". For example,
                    // "param|copriferro" looks up "copriferro".
                    voce = voce.Split('|')[1];

                    clParametro par = func_Find_parametro(voce, ref trave.Parametri);
                    // If no parameter has that name, nothing changes and the method still returns
                    // ret.
                    if (par != null) { par.value = value.ToString(); }
                }
            }
            catch (Exception e0)
            {

                MessageBox.Show("Impossibile aggiornare i valori dell'asta in c.a.:\n" + e0.Message, "asta c.a.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ret;

        }
        /// <summary>
        /// The edited key may carry a "materiale." prefix, which is removed before the switch. The
        /// new value is read from the value argument. A rejected value returns "compila_PG1" with
        /// the field unchanged, and successful edits return "".
        /// </summary>
        public static string PG1_change_materialeAlluminio(ref clMaterialeAlluminio materiale, string voce, object value, ref AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e )
        {
            if (materiale == null) { return ""; }

            string ret = "";

            voce = voce.Replace("materiale.", "");

            double v = 0;
            int n = 0;
            try
            {

                switch (voce)
                {

                    case "lavorazione":
                        // Working type (lavorazione) and alloy (lega) are stored without any
                        // check. The alloy is kept as text.
                        materiale.lavorazione = func_converti_string_to_int(value.ToString());
                        break;
                    case "lega":
                        materiale.lega = value.ToString();
                        break;
                       
                    case "ni":
                        v = func_converti_string_to_db(value.ToString());
                        // ni must be strictly positive. Zero is rejected here, while the other
                        // numeric fields of this method accept zero.
                        if (v <= 0)
                        {
                            return "compila_PG1";
                        }
                        else
                        {
                            materiale.ni = v;
                        }
                        break;

                    case "spessore":
                        v = func_converti_string_to_db(value.ToString());

                        if (v >= 0)
                        {
                            // After the thickness is stored, imposta_caratteristiche_meccaniche(0,
                            // "") is called with fixed arguments. This runs only for a thickness
                            // change.
                            materiale.spessore = v;
                            materiale.imposta_caratteristiche_meccaniche(0, "");
                        }
                        else
                        {
                            return "compila_PG1"; //scrive il valore
                        }

                        break;

                    case "np":
                        // np is an integer and accepts zero or more. A negative count returns
                        // "compila_PG1".
                        n = func_converti_string_to_int(value.ToString());
                        if (n >= 0)
                        {
                            materiale.np = n;
                        }
                        else
                        {
                            return "compila_PG1";
                        }
                        break;
                }


                // This works like the member handler: the text after "|" names an entry in
                // materiale.Parametri, and an unknown name is ignored.
                if (voce.Contains("param|"))
                {
                    if (voce.Split('|').Length < 2) { return ""; }

                    voce = voce.Split('|')[1];

                    clParametro par = func_Find_parametro(voce, ref materiale.Parametri);
                    if (par != null) { par.value = value.ToString(); }
                }
            }
            catch (Exception e0)
            {

                // The error box title is the same one the concrete member handler uses.
                MessageBox.Show("Impossibile aggiornare i valori dell'asta in alluminio:\n" + e0.Message, "asta c.a.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ret;
        }


        // GENERALI SU PROPERTY GRID

      


        public static string PG1_read_CategOpenClosed(ref AxXtremePropertyGrid.AxPropertyGrid PG1)
        {
            // Reads saved expand/collapse states and applies them to the grid's categories and the
            // two levels of items below them. The method always returns "", and it returns early
            // when the state file does not exist.
            string s = "";



            string sFileName = PG1_datacateg_filename();
            if (!System.IO.File.Exists(sFileName)) { return ""; }

            
            string linea = "";
            string toFind = "|";

            List<string[]> categorie = new List<string[]>();

            using (System.IO.StreamReader fs = new System.IO.StreamReader(sFileName))
            {
                while (true)
                {
                    linea = fs.ReadLine();
                    if (linea == null) { break; }

                    linea = linea.Trim();
                    if (linea == "") { continue; }

                    // s collects every non-blank line with a "£" appended, but it is not used to
                    // build the result.
                    s = s + linea + "£";


                    // Each line holds a key and a state separated by "£", for example
                    // "Geometria£1". Lines with fewer than two fields are skipped.
                    string[] nm = linea.Split('£');
                    if (nm.Length < 2) { continue; }

                    categorie.Add(nm);

                }

                fs.Close();
                fs.Dispose();
            }



            // Categories are matched by their trimmed caption. Nested items are matched by their
            // trimmed Tag instead.
            foreach (XtremePropertyGrid.PropertyGridItem Item in PG1.Categories)
            {

                toFind = Item.Caption.Trim();
                // Every saved line is checked, so when a key appears more than once, the last
                // matching line decides the state. "1" expands and "0" collapses. Any other state
                // text, or no matching line, leaves the item as it is.
                foreach (string[] var in categorie)
                {
                    if (var[0] != toFind) { continue; }

                    if (var[1] == "1") { Item.Expanded = true; }
                    if (var[1] == "0") { Item.Expanded = false; }
                }



                foreach (XtremePropertyGrid.PropertyGridItem Item1 in Item.Childs)
                {
                    // A child with a null Tag is not matched, and its own children are not visited
                    // either.
                    if (Item1.Tag != null)
                    {
                        toFind = Item1.Tag.ToString().Trim();
                        foreach (string[] var in categorie)
                        {
                            if (var[0] != toFind) { continue; }

                            if (var[1] == "1") { Item1.Expanded = true; }
                            if (var[1] == "0") { Item1.Expanded = false; }
                        }


                        // Only two levels below each category are restored. Items nested deeper
                        // keep their current expanded state.
                        foreach (XtremePropertyGrid.PropertyGridItem Item2 in Item1.Childs)
                        {
                            if (Item2.Tag != null)
                            {
                                toFind = Item2.Tag.ToString().Trim();
                                foreach (string[] var in categorie)
                                {
                                    if (var[0] != toFind) { continue; }

                                    if (var[1] == "1") { Item2.Expanded = true; }
                                    if (var[1] == "0") { Item2.Expanded = false; }
                                }
                            }
                        }
                    }
                }
            }



            // The parsed list is dropped before returning. The grid items have already been
            // updated in place.
            categorie = null;

            return "";

        }



    }
}
