/*
 * Loads a clTrave object's state from one XML element. Attributes are converted to integers,
 * doubles, strings or '|'-separated arrays and stored in fields, while child elements go to the
 * xml_read of the matching sub-objects and list children rebuild or merge the collections. An
 * absent attribute or element leaves the current value in place, except for the collections that
 * are cleared first and freccia_def_taglio, which is reset. Most conversion failures are caught
 * per attribute and become text in the returned list, so one bad value does not stop the rest from
 * loading. Some reads use silent catches or none at all, and sub-object reads are not wrapped, so
 * those exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ixraVel
{
    public partial class clTrave : IDisposable
    {
        /// <summary>
        /// Returns the texts collected while reading, and an empty list means no reported failure.
        /// xN must be an element, because its Attributes collection is used without a null check.
        /// filo_in, filo_fin, nodo2D_in, nodo2D_fin, legno, Parametri, Forature, carichi and
        /// carichiCDS are used without being created here, so they must already be non-null.
        /// </summary>
        public List<string> xml_read(XmlNode xN)
        {
            // s is a scratch string shared by several attributes and by the parameter tags, so
            // each use assigns it before reading it.
            string s = "";
            XmlNode xn3;
            // strout gathers one text per reported problem and is the method's result. It is
            // created here and is never null.
            List<string> strout = new List<string>();
            // i is the index shared by the loops that fill fixed-size arrays from '|'-separated
            // text.
            int i;

            // numero is read first because the messages for missing filo_in, filo_fin and offset
            // arrays further down include this.numero. If it is absent or fails to convert, those
            // messages show whatever value the field held before the call.
            if (xN.Attributes.GetNamedItem("numero") != null)
            { try { this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            { try { this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("nome") != null)
            { try { this.nome = xN.Attributes.GetNamedItem("nome").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // id and cpn swallow any failure silently. A bad value leaves the field as it was and
            // adds nothing to strout, unlike numero, descrizione and nome above.
            if (xN.Attributes.GetNamedItem("id") != null)
            { try { this.id = xN.Attributes.GetNamedItem("id").Value; } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("cpn") != null)
            { try { this.capriata_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cpn").Value); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("tag") != null)
            { try { this.tag = xN.Attributes.GetNamedItem("tag").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // tipo is read here with a silent catch and read again further down with a reported
            // one. Both reads take the same attribute, so the later one ends with the same value
            // and only adds a message when the conversion fails.
            if (xN.Attributes.GetNamedItem("tipo") != null)
            { try { this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("forma") != null)
            { try { this.forma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("forma").Value); } catch (Exception) { } }
            // forma_alfa, forma_r_m and forma_t are converted as doubles, unlike forma just above,
            // which is converted as an integer.
            if (xN.Attributes.GetNamedItem("forma_alfa") != null)
            { try { this.forma_alfa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("forma_alfa").Value); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("forma_r_m") != null)
            { try { this.forma_r_m = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("forma_r_m").Value); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("forma_t") != null)
            { try { this.forma_t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("forma_t").Value); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("constrainI") != null)
            { try { this.constrainI = xN.Attributes.GetNamedItem("constrainI").Value; } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("constrainF") != null)
            { try { this.constrainF = xN.Attributes.GetNamedItem("constrainF").Value; } catch (Exception) { } }
            // constrainI_arr and constrainF_arr are split on '|' into double arrays. No length
            // check follows, so each keeps whatever count the parser returns.
            if (xN.Attributes.GetNamedItem("constrainI_arr") != null)
            { try { this.constrainI_arr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("constrainI_arr").Value, new char[] { '|' }, false); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("constrainF_arr") != null)
            { try { this.constrainF_arr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("constrainF_arr").Value, new char[] { '|' }, false); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("status_verifica") != null)
            { try { this.status_verifica = xN.Attributes.GetNamedItem("status_verifica").Value;} catch (Exception) { } }
            // The XML names clserv, cpn, ptg, F_ov and csoN differ from the fields they fill. The
            // string in the lookup is what the document must carry, so renaming a field leaves the
            // format intact, but changing one of these strings makes existing documents lose that
            // value.
            if (xN.Attributes.GetNamedItem("clserv") != null)
            { try { this.classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("clserv").Value);} catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("pg1_show") != null)
            { try { this.pg1_show = xN.Attributes.GetNamedItem("pg1_show").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("tipo_materiale") != null)
            { try { this.tipo_materiale = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo_materiale").Value); } catch (Exception) { } }

            if (xN.Attributes.GetNamedItem("piano") != null)
            { try { piano = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("piano").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            //Attacco Trave
            xn3 = xN.SelectSingleNode("filo_in");
            // A missing filo_in or filo_fin element adds a message naming numero and leaves the
            // existing sub-object untouched. When the element is present, the sub-object's own
            // xml_read fills it, and any exception it raises is not caught here.
            if (xn3 == null) { strout.Add("Impossibile leggere i dati della trave " + this.numero.ToString()); } else { this.filo_in.xml_read(xn3); }
            xn3 = xN.SelectSingleNode("filo_fin");
            if (xn3 == null) { strout.Add("Impossibile leggere i dati della trave " + this.numero.ToString()); } else { this.filo_fin.xml_read(xn3); }
            // When scostamenti_fili is absent, a message is added but the previous array is kept.
            if (xN.Attributes.GetNamedItem("scostamenti_fili") != null)
            {

                // This parse, like those for scostamenti_Psoll, scostamenti_z_sup, Pin and Pfin,
                // is outside any try block, so an exception from Array_db_from_str leaves the
                // method and the texts gathered so far are not returned.
                this.scostamenti_fili = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_fili").Value, new char[] { '|' }, false);

                // Fewer than four values count as unusable: the field becomes four zeros and a
                // message is added. For example, a parsed array of two values is replaced by
                // {0,0,0,0}, while five or more values are kept as parsed.
                if (scostamenti_fili.Length < 4)
                { this.scostamenti_fili = new double[4]; strout.Add("Impossibile leggere i dati della parete " + this.numero.ToString() + " err scostamenti_filiin"); }

                if (numero == 1) s = "";

            }
            else { strout.Add("Impossibile leggere i dati della parete " + this.numero.ToString()); }

            // scostamenti_Psoll is optional. Neither its absence nor a short array adds a message.
            if (xN.Attributes.GetNamedItem("scostamenti_Psoll") != null)
            {
                this.scostamenti_Psoll = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_Psoll").Value, new char[] { '|' }, false);
                
                // A parsed array shorter than four is silently replaced by four zeros. A null
                // result stays null, because the length test only runs on a non-null array.
                if (scostamenti_Psoll != null)
                if (scostamenti_Psoll.Length < 4)
                { this.scostamenti_Psoll = new double[4]; }
            }

            // Unlike the two arrays above, scostamenti_z_sup must hold exactly two values, and its
            // absence is reported.
            if (xN.Attributes.GetNamedItem("scostamenti_z_sup") != null)
            {

                this.scostamenti_z_sup = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("scostamenti_z_sup").Value, new char[] { '|' }, false);
                

                // Any length other than two, longer as well as shorter, resets the field to {0,0}
                // and adds a message. A parsed {0.5, 0.3, 0.1} therefore loses all three values.
                if (scostamenti_z_sup.Length != 2)
                {
                    this.scostamenti_z_sup = new double[2]; strout.Add("Impossibile leggere i dati della parete " + this.numero.ToString() + " err scostamenti_z_sup");
                }

            }
            else { strout.Add("Impossibile leggere i dati della parete " + this.numero.ToString()); }

            //nodi 2D

            xn3 = xN.SelectSingleNode("nodo2D_in");
            // The 2D nodes are optional and are read into the existing objects. A missing element
            // adds no message and leaves the node as it was.
            if (xn3 != null) { nodo2D_in.xml_read(xn3); }
            xn3 = xN.SelectSingleNode("nodo2D_fin");
            if (xn3 != null) { nodo2D_fin.xml_read(xn3); }

            //nodi 3D
            xn3 = xN.SelectSingleNode("nodo3D_in");
            if (xn3 != null)
            {
                // Unlike the 2D nodes, the 3D nodes are created on demand, so a clTrave whose
                // nodo3D_in is still null can still load one. An existing object is updated in
                // place.
                if (this.nodo3D_in == null) this.nodo3D_in = new clNodo3D();
                this.nodo3D_in.xml_read(xn3);
            }
            xn3 = xN.SelectSingleNode("nodo3D_fin");
            if (xn3 != null)
            {
                if (this.nodo3D_fin == null) this.nodo3D_fin = new clNodo3D();
                this.nodo3D_fin.xml_read(xn3);
            }



            if (xN.Attributes.GetNamedItem("Pin") != null)
            {

                // Pin reuses s, and a trailing '|' is cut off first so that the text ends with the
                // last value. For example, "1|2|3|" becomes "1|2|3" before parsing.
                s = xN.Attributes.GetNamedItem("Pin").Value;
                if (s.EndsWith("|")) s = s.Substring(0, s.Length - 1);
                this.Pin = clFunctionsGen.Array_db_from_str(s, new char[] { '|' });

                // Any result that does not have exactly three values is replaced by three zeros,
                // with no message. Pfin below follows the same trim, parse and check steps.
                if (this.Pin.Length != 3) this.Pin = new double[3];
            }
            if (xN.Attributes.GetNamedItem("Pfin") != null)
            {
                s = xN.Attributes.GetNamedItem("Pfin").Value;
                if (s.EndsWith("|")) s = s.Substring(0, s.Length - 1);
                this.Pfin = clFunctionsGen.Array_db_from_str(s, new char[] { '|' });
                if (this.Pfin.Length != 3) this.Pfin = new double[3];
            }

            //Parametri
            clParametro par = null;

            // Parameters are merged rather than replaced. Parametri is not cleared, so entries
            // absent from the document survive, and each parametro node updates the entry that
            // matches its tag or adds a new one.
            foreach (XmlNode xn2 in xN.SelectNodes("parametri/parametro")) 
            {  
                // s is reset for each node so that a parametro without a tag does not reuse the
                // previous node's tag or the Pin/Pfin text left in s.
                s = "";
                if (xn2.Attributes.GetNamedItem("tag") != null) s = xn2.Attributes.GetNamedItem("tag").Value;
                // When func_Find_parametro returns null, a new clParametro is appended to
                // Parametri and then filled by the same xml_read call below. Parametri is passed
                // by ref, so the callee may also change which list the field refers to.
                par = clFunctionsGen.func_Find_parametro(s, ref this.Parametri);
                if (par == null) { par = new clParametro(); this.Parametri.Add(par); }

                par.xml_read(xn2); 
            }

           
            
            xn3 = xN.SelectSingleNode("MaterialeLegno");
            // legno is read into the existing object and never created here. A missing
            // MaterialeLegno element leaves it unchanged without a message.
            if (xn3 != null) { this.legno.xml_read(xn3); }

            xn3 = xN.SelectSingleNode("SezXlam");
            if (xn3 != null)
            {
                // SezXlam is created only when it is still null, so an existing section is updated
                // in place by its own xml_read.
                if (SezXlam == null) SezXlam = new clSezXLAM();
                SezXlam.xml_read(xn3); 
            }
          

            // Forature is cleared unconditionally, so a document without forature/foratura nodes
            // leaves the list empty. Each new clForatura is added before it is read, so if its
            // xml_read throws, a partly filled item stays in the list while the exception leaves
            // this method.
            this.Forature.Clear(); 
            foreach (XmlNode xn4 in xN.SelectNodes("forature/foratura")) { this.Forature.Add(new clForatura()); this.Forature[this.Forature.Count - 1].xml_read(xn4); }

            // The a1 to b attributes are doubles whose failures are reported. A failed conversion
            // keeps the previous value and appends the generic text plus the exception message, so
            // several bad attributes give several entries that differ only in that message.
            if (xN.Attributes.GetNamedItem("a1") != null)
            { try { this.a1 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a1").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("a1_ass") != null)
            { try { this.a1_ass = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a1_ass").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("a1cg_ass") != null)
            { try { this.a1cg_ass = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a1cg_ass").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("a2") != null)
            { try { this.a2 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a2").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("a2_ass") != null)
            { try { this.a2_ass = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a2_ass").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("a2cg_ass") != null)
            { try { this.a2cg_ass = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a2cg_ass").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("a3c") != null)
            { try { this.a3c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a3c").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("a3t") != null)
            { try { this.a3t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a3t").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("a4c") != null)
            { try { this.a4c = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a4c").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("a4t") != null)
            { try { this.a4t = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("a4t").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("alfa_rifollamento") != null)
            { try { this.alfa_rifollamento = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("alfa_rifollamento").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("b") != null)
            { try { this.b = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("b").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // Boolean.Parse accepts only true or false, ignoring case and surrounding white space.
            // Values such as 1, 0 or yes throw and become a message, with colorbylayer unchanged.
            if (xN.Attributes.GetNamedItem("colorbylayer") != null)
            { try { this.colorbylayer = Boolean.Parse(xN.Attributes.GetNamedItem("colorbylayer").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("colorstring") != null)
            { try { this.colorstring = xN.Attributes.GetNamedItem("colorstring").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("colorTransparency") != null)
            { try { this.colorTransparency = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("colorTransparency").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("dzc") != null)
            { try { this.dzc = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dzc").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // Lappoggio stands apart from its neighbours: a failed conversion is swallowed without
            // a message.
            if (xN.Attributes.GetNamedItem("Lappoggio") != null) { try { this.Lappoggio = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Lappoggio").Value); } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("esiste") != null)
            { try { this.esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("esiste").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("tv") != null)
            { try { this.tv = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tv").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("pg") != null)
            { try { this.pg = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pg").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("stampa") != null)
            { try { this.stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampa").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("disegna_da_profilo") != null)
            { try { this.disegna_da_profilo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("disegna_da_profilo").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            // ptg fills priorita_taglio and swallows failures silently.
            if (xN.Attributes.GetNamedItem("ptg") != null)
            { try { this.priorita_taglio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("ptg").Value); } catch (Exception) { } }

            if (xN.Attributes.GetNamedItem("h") != null)
            { try { this.h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("L") != null)
            { try { this.L = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("L").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("pl_auto") != null)
            { try { this.pl_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pl_auto").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rfxf") != null)
            { try { this.Rfxf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rfxf").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rfxi") != null)
            { try { this.Rfxi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rfxi").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rfyf") != null)
            { try { this.Rfyf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rfyf").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rfyi") != null)
            { try { this.Rfyi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rfyi").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rxy") != null)
            { try { this.Rxy = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rxy").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rxz") != null)
            { try { this.Rxz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rxz").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rz") != null)
            { try { this.Rz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Rz").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Rotazioni") != null)
            { try { this.Rotazioni = xN.Attributes.GetNamedItem("Rotazioni").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("sez_numero") != null)
            { try { this.sez_numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("sez_numero").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("smussatura_dx_dx") != null)
            { try { this.smussatura_dx_dx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("smussatura_dx_dx").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("smussatura_dx_dz") != null)
            { try { this.smussatura_dx_dz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("smussatura_dx_dz").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("smussatura_sx_dx") != null)
            { try { this.smussatura_sx_dx = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("smussatura_sx_dx").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("smussatura_sx_dz") != null)
            { try { this.smussatura_sx_dz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("smussatura_sx_dz").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            if (xN.Attributes.GetNamedItem("tag_x_p") != null)
            { try { this.tag_x_p = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tag_x_p").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("tag_x_s") != null)
            { try { this.tag_x_s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tag_x_s").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("tag_y_p") != null)
            { try { this.tag_y_p = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tag_y_p").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("tag_y_s") != null)
            { try { this.tag_y_s = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("tag_y_s").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // This second read of tipo reports conversion failures, which the first read further
            // up ignored.
            if (xN.Attributes.GetNamedItem("tipo") != null)
            { try { this.tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("tipo").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Carichi_da_CDS") != null)
            {
                try
                {
                    // The value is lowercased and matched loosely: text starting with t or equal
                    // to 1 sets true, and text starting with f or equal to 0 sets false. "True"
                    // becomes "true" and sets true, while "yes" matches neither test and leaves
                    // Carichi_da_CDS unchanged without a message.
                    s = xN.Attributes.GetNamedItem("Carichi_da_CDS").Value.ToLower();
                    if (s.StartsWith("t") || s == "1") { this.Carichi_da_CDS = true; }
                    if (s.StartsWith("f") || s == "0") { this.Carichi_da_CDS = false; }
                }
                catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); }
            }


            // carichi and carichiCDS are cleared and rebuilt on every call, even when their
            // container element is absent, so loading always replaces both load lists. As with
            // Forature, each clCarico is added before it is read.
            this.carichi.Clear(); foreach (XmlNode xn4 in xN.SelectNodes("carichi/carico")) { this.carichi.Add(new clCarico()); this.carichi[this.carichi.Count - 1].xml_read(xn4); }
            this.carichiCDS.Clear(); foreach (XmlNode xn4 in xN.SelectNodes("carichiCDS/carico")) { this.carichiCDS.Add(new clCarico()); this.carichiCDS[this.carichiCDS.Count - 1].xml_read(xn4); }

            // Only the first carichi_fuoco/carico node is used. When it is present, a new clCarico
            // replaces carico_fuoco, and when it is absent the previous one is kept.
            xn3 = xN.SelectSingleNode("carichi_fuoco/carico"); if (xn3 != null) { this.carico_fuoco = new clCarico(); this.carico_fuoco.xml_read(xn3); }

            // F_ov, F_el, F_ccs and F_treq are read without a try block, so an exception from
            // their conversion leaves this method and the texts gathered so far are not returned.
            if (xN.Attributes.GetNamedItem("F_ov") != null) { this.fuoco_opt_verifica = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("F_ov").Value); }

            

            if (xN.Attributes.GetNamedItem("F_el") != null) { this.fuoco_esposizione_lato = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("F_el").Value,new char[] { '|' },false); }
            if (xN.Attributes.GetNamedItem("F_ccs") != null) { this.fuoco_crid_carichi_SLU = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("F_ccs").Value); }
            // These two checks run whether or not F_el was present, so afterwards
            // fuoco_esposizione_lato is non-null with at least six entries. A null field, or a
            // parsed {1,0,1}, becomes six zeros, and the values of a short array are discarded,
            // while longer arrays are kept.
            if (this.fuoco_esposizione_lato == null) this.fuoco_esposizione_lato = new double[6];
            if (this.fuoco_esposizione_lato.Length <6) this.fuoco_esposizione_lato = new double[6];

            if (xN.Attributes.GetNamedItem("F_treq") != null) { this.fuoco_treq = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("F_treq").Value); }

            //nodi CDS
            if (xN.Attributes.GetNamedItem("CDS_nodoIn") != null)
            { try { this.CDS_nodoIn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("CDS_nodoIn").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // CDS_Alt, CDS_Nodi and CDS_Fili each copy the first two '|'-separated parts into
            // slots 0 and 1 of an existing array, and parts after the second are ignored. A value
            // without '|', such as "A", still writes "A" into slot 0 before the read of part 1
            // throws, so a message is added and slot 1 keeps its old value.
            if (xN.Attributes.GetNamedItem("CDS_Alt") != null)
            { try { this.CDS_Alt[0] = xN.Attributes.GetNamedItem("CDS_Alt").Value.Split(new char[] { '|' })[0]; this.CDS_Alt[1] = xN.Attributes.GetNamedItem("CDS_Alt").Value.Split(new char[] { '|' })[1]; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_Nodi") != null)
            { try { this.CDS_Nodi[0] = xN.Attributes.GetNamedItem("CDS_Nodi").Value.Split(new char[] { '|' })[0]; this.CDS_Nodi[1] = xN.Attributes.GetNamedItem("CDS_Nodi").Value.Split(new char[] { '|' })[1]; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_Fili") != null)
            { try { this.CDS_Fili[0] = xN.Attributes.GetNamedItem("CDS_Fili").Value.Split(new char[] { '|' })[0]; this.CDS_Fili[1] = xN.Attributes.GetNamedItem("CDS_Fili").Value.Split(new char[] { '|' })[1]; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_Rot") != null)
            { try { this.CDS_Rot = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("CDS_Rot").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // The CDS node coordinates are parsed with the third argument true, while most arrays
            // in this method pass false. No length check follows.
            if (xN.Attributes.GetNamedItem("CDS_coord_nodo_in") != null)
            { try { s = xN.Attributes.GetNamedItem("CDS_coord_nodo_in").Value; this.CDS_coord_nodo_in = clFunctionsGen.Array_db_from_str(s, new char[] { '|' },true); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_coord_nodo_fin") != null)
            { try { s = xN.Attributes.GetNamedItem("CDS_coord_nodo_fin").Value; this.CDS_coord_nodo_fin = clFunctionsGen.Array_db_from_str(s, new char[] { '|' },true); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }


            if (xN.Attributes.GetNamedItem("CDS_sezione_num") != null)
            { try { this.CDS_sezione_num = xN.Attributes.GetNamedItem("CDS_sezione_num").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_sezione_sigla") != null)
            { try { this.CDS_sezione_sigla = xN.Attributes.GetNamedItem("CDS_sezione_sigla").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_asta3D_num") != null)
            { try { this.CDS_asta3D_num = xN.Attributes.GetNamedItem("CDS_asta3D_num").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // CDS_asta3D_num_ms through CDS_msnd swallow failures silently. The CDS reads before
            // and after this group report them.
            if (xN.Attributes.GetNamedItem("CDS_asta3D_num_ms") != null)
            { try { this.CDS_asta3D_num_multiselect = xN.Attributes.GetNamedItem("CDS_asta3D_num_ms").Value; } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("CDS_asta2D_num") != null)
            { try { this.CDS_asta2D_num = xN.Attributes.GetNamedItem("CDS_asta2D_num").Value; } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("CDS_asta3D_piano") != null)
            { try { this.CDS_asta3D_piano = xN.Attributes.GetNamedItem("CDS_asta3D_piano").Value; } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("CDS_asta3D_tipo") != null)
            { try { this.CDS_asta3D_tipo = xN.Attributes.GetNamedItem("CDS_asta3D_tipo").Value; } catch (Exception) { } }
            if (xN.Attributes.GetNamedItem("CDS_msnd") != null)
            { try { this.CDS_modest_snd = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("CDS_msnd").Value); } catch (Exception) { } }




            if (xN.Attributes.GetNamedItem("CDS_asta3D_tratto") != null)
            { try { this.CDS_asta3D_tratto = xN.Attributes.GetNamedItem("CDS_asta3D_tratto").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_asta3D_tratti") != null)
            { try { this.CDS_asta3D_tratti = xN.Attributes.GetNamedItem("CDS_asta3D_tratti").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_mat_num") != null)
            { try { this.CDS_mat_num = xN.Attributes.GetNamedItem("CDS_mat_num").Value; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("CDS_geom_auto") != null)
            { try { this.CDS_geom_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("CDS_geom_auto").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            //ottimizzazione
            if (xN.Attributes.GetNamedItem("Carichi_opt_verifica_carichi") != null)
            { try { s = xN.Attributes.GetNamedItem("Carichi_opt_verifica_carichi").Value; for (i = 0; i < this.Carichi_opt_verifica_carichi.Length; i++)this.Carichi_opt_verifica_carichi[i] = clFunctionsGen.func_converti_string_to_int(s.Split(new char[] { '|' })[i]); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Carichi_opt_verifica_show") != null)
            { try { s = xN.Attributes.GetNamedItem("Carichi_opt_verifica_show").Value; for (i = 0; i < this.Carichi_opt_verifica_carichi.Length; i++)this.Carichi_opt_verifica_show[i] = clFunctionsGen.func_converti_string_to_int(s.Split(new char[] { '|' })[i]); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // Carichi_opt_verifica_descr is filled slot by slot from the '|'-split text, with the
            // loop bound taken from the existing array, so the object fixes the size and the
            // document does not. With three slots and the text "a|b", slots 0 and 1 are set, index
            // 2 throws and a message is added. Any extra parts are ignored.
            if (xN.Attributes.GetNamedItem("Carichi_opt_verifica_descr") != null)
            { try { s = xN.Attributes.GetNamedItem("Carichi_opt_verifica_descr").Value; for (i = 0; i < this.Carichi_opt_verifica_descr.Length; i++)this.Carichi_opt_verifica_descr[i] = s.Split(new char[] { '|' })[i]; } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("Carichi_opt_verifica_rif") != null) { try { this.Carichi_opt_verifica_rif = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Carichi_opt_verifica_rif").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }


            //mostra carichi
            if (xN.Attributes.GetNamedItem("carichi_show") != null)
            { try { this.carichi_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_show").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("carichi_stampa") != null)
            { try { this.carichi_stampa = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_stampa").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            //carico distribuito
            if (xN.Attributes.GetNamedItem("carico_distribuito") != null)
            { try { this.carico_distribuito = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_distribuito").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("carico_distribuito_opt_show") != null)
            { try { this.carico_distribuito_opt_show = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carico_distribuito_opt_show").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("carichi_opt_verifica_show_categ") != null)
            { try { this.carichi_opt_verifica_show_categ = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_opt_verifica_show_categ").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("carichi_num_max_verifica") != null)
            { try { this.carichi_num_max_verifica = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("carichi_num_max_verifica").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }

            //dati per carico_Solaio
            if (xN.Attributes.GetNamedItem("cso") != null)
            {
                // cso and csoN are converted as integers, and csRG and csoRz as doubles. Each
                // keeps its previous value and adds a message on failure.
                try { this.carico_solaio_opt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("cso").Value); }
                catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); }
            }

            if (xN.Attributes.GetNamedItem("csoN") != null)
            {
                try { this.carico_solaio_opt_N = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("csoN").Value); }
                catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); }
            }
            if (xN.Attributes.GetNamedItem("csRG") != null)
            {
                try { this.carico_solaio_Rx_glob = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("csRG").Value); }
                catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); }
            }
            if (xN.Attributes.GetNamedItem("csoRz") != null)
            {
                try { this.carico_solaio_Rz = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("csoRz").Value); }
                catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); }
            }




            if (xN.Attributes.GetNamedItem("csoSbalzi") != null)
            {
                try
                {
                    s = xN.Attributes.GetNamedItem("csoSbalzi").Value;
                    this.carico_solaio_sbalzi = clFunctionsGen.Array_db_from_str(s, new char[] { '|' },true);
                    // A null parse result becomes {0,0}, so after this block carico_solaio_sbalzi
                    // always has exactly two entries whenever the attribute was present and no
                    // exception occurred.
                    if(carico_solaio_sbalzi==null) { carico_solaio_sbalzi = new double[2]; }
                    // Other lengths are normalised by copying at most two entries into a new pair,
                    // which pads short arrays with zeros and truncates long ones. A parsed {1.5}
                    // becomes {1.5, 0}, and {1, 2, 5} becomes {1, 2}.
                    if (carico_solaio_sbalzi.Length != 2) 
                    { double[] d = carico_solaio_sbalzi; carico_solaio_sbalzi = new double[2]; 
                    for (i = 0; i < Math.Min(2, d.Length); i++) carico_solaio_sbalzi[i] = d[i]; }
                    
                }
                catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); }
            }


            if (xN.Attributes.GetNamedItem("freccia_rLsplim") != null)
            { try { this.freccia_rLsplim = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("freccia_rLsplim").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            // freccia_rLsplim_el, like f_lim_el below, fails silently, while its neighbours report
            // their failures.
            if (xN.Attributes.GetNamedItem("freccia_rLsplim_el") != null) { try { this.freccia_rLsplim_el = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("freccia_rLsplim_el").Value); } catch (Exception) { } }
            
            if (xN.Attributes.GetNamedItem("f_net") != null)
            { try { this.freccia_net = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("f_net").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("f_inst") != null)
            { try { this.freccia_inst = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("f_inst").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("f_lim") != null)
            { try { this.freccia_lim = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("f_lim").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("f_lim_el") != null)
            { try { this.freccia_lim_el = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("f_lim_el").Value); } catch (Exception) { } }
            // f_def_taglio is the only attribute here whose absence resets its field, to 0,
            // instead of keeping the previous value. A failed conversion when the attribute is
            // present keeps the previous value silently.
            if (xN.Attributes.GetNamedItem("f_def_taglio") != null) { try { this.freccia_def_taglio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("f_def_taglio").Value); } catch (Exception) { } } else { this.freccia_def_taglio = 0; }

            // delta_lim_pilastri reports a failure through a modal message box with its own text
            // instead of adding to strout. The returned list never shows this failure, and loading
            // waits until the box is closed.
            if (xN.Attributes.GetNamedItem("delta_lim_pilastri") != null) 
            { try { this.delta_lim_pilastri = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("delta_lim_pilastri").Value); } 
            catch (Exception err) { System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("opt_ver_print") != null)
            { try { this.opt_ver_print = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("opt_ver_print").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            if (xN.Attributes.GetNamedItem("spt") != null)
            { try { this.solaio_passo_travi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("spt").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
            
            if (xN.Attributes.GetNamedItem("Ltravever") != null)
            { try { this.Ltravever = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Ltravever").Value); } catch (Exception err) { strout.Add("Impossibile caricare correttamente i dati della trave in legno.\n Errore in fase di lettura.\n\n" + err.Message); } }
          
            if (xN.Attributes.GetNamedItem("schema_carichi") != null)
            { try { this.schema_carichi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("schema_carichi").Value); } catch (Exception) { } }


            //carico Solaio
            xn3 = xN.SelectSingleNode("Carico_solaio/sovraccarico");if (xn3 != null) { this.Carico_solaio = new clSovraccarico(); this.Carico_solaio.xml_read(xn3); }

            // AstaAcciaio, like Carico_solaio just before and Traveappoggi below, replaces its
            // field with a fresh object when the element exists and keeps the old object
            // otherwise.
            xn3 = xN.SelectSingleNode("AstaAcciaio"); if (xn3 != null) { this.asta_acciaio_data = new clAstaAcciaio(); this.asta_acciaio_data.xml_read(xn3); }


            // sovraccarichi is cleared only when its container element exists, so a document
            // without it keeps the current list. Forature, carichi and carichiCDS, by contrast,
            // are always emptied.
            xn3 = xN.SelectSingleNode("sovraccarichi");
            if (xn3 != null)
            {
                this.sovraccarichi.Clear();
                // Each clSovraccarico is read before it is added, so an item whose xml_read throws
                // never enters the list, which is the opposite order from Forature and carichi.
                foreach (XmlNode xn2 in xn3.SelectNodes("sovraccarico")) { clSovraccarico sola = new clSovraccarico(); sola.xml_read(xn2); this.sovraccarichi.Add(sola); }
            }

            xn3 = xN.SelectSingleNode("Traveappoggi");
            if (xn3 != null) { this.Appoggi = new clTraveappoggi(); this.Appoggi.xml_read(xn3); }
            

            // The list holds only the reported problems. Silent catches, the message box above and
            // exceptions that escaped leave no trace in it.
            return strout;
        }


    }
}
