/*
 * Reads the results of a CDS analysis printout, saved as RTF, into the project's XML data file.
 * The RTF is converted to a tab-separated text file. The text is scanned for the first timber ULS
 * print section, and its table rows become "combinazione" elements under a freshly rebuilt OUTPUT
 * node. The method depends on form state set elsewhere (fileDat, fileRTFOutput, fileXml) and
 * updates fileRTF, the status label, the progress bar and saved. After saving the XML and deleting
 * the text file, it checks load durations, rebuilds the load-combination node and refreshes the
 * display, in that order.
 */
#undef FILE_TEST
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ixraVel
{
   public partial class frmImportCDS : Form
   {
      private void file_carica_dati_CDS_output()
      {
         // Path.ChangeExtension(fileDat, null) strips the extension, so "C:\prj\model.dat" becomes
         // "C:\prj\model_output.dat"; this temporary text file is deleted near the end.
         string pathfiletxt = Path.ChangeExtension(fileDat, null) + "_output.dat";

         statuslabel.Visible = true;
         statuslabel.Text = "lettura dati dalle stampe di output CDS - " + fileRTFOutput + " in corso....";
         this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

         // fileRTF is later written as the fileRTF attribute of the new OUTPUT node.
         fileRTF = fileRTFOutput;

         // file_RTF_txt writes the text file and returns its line count; a negative count aborts,
         // and the count becomes the progress bar maximum.
         int righe = file_RTF_txt(fileRTFOutput, pathfiletxt);
         if (righe < 0) return;

         string pathfileInput = pathfiletxt;
         if (!File.Exists(pathfileInput)) { MessageBox.Show("Impossibile leggere il file " + pathfileInput, "warning"); return; }

         StreamReader sr1;
         using (sr1 = new StreamReader(pathfileInput)) { sr1.Close(); sr1.Dispose(); }
         try { sr1 = new StreamReader(pathfileInput); }
         catch (System.Exception ex)
         { MessageBox.Show("impossibile aprire il file di testo per dati output CDS. \n" + ex.Message); }

         string linea = "";
         string[] campi;
         string valore = "";
         bool lglb = true;
         int l = 0;
         XmlNode xv, xnode, xnode1, xcomb, root;
         string istr;


         // APRO IL FILE XML DATI DI INPUT CDS
         string pathfileXml = fileXml;
         XmlDocument doc = new XmlDocument();
         // If the XML data file does not exist, crea_xmlDatiCDS is asked to create it, and its
         // existence is checked again before loading.
         if (!File.Exists(pathfileXml)) crea_xmlDatiCDS();
         if (!File.Exists(pathfileXml)) { MessageBox.Show("Impossibile creare il file di dati CDS"); return; }


         // carico il file nel documento xml
         doc.Load(pathfileXml);

         // The document needs a ROOT element because OUTPUT and the CARATTERISTICHE_COMBINATE_ASTE
         // lookup both hang from it.
         root = doc.SelectSingleNode("ROOT");
         if (root == null)
         {
            root = doc.CreateElement("ROOT");
            doc.AppendChild(root);
         }


         // cancello il nodo OUTPUT se esiste ancora, e lo ricreo da zero

         xnode = root.SelectSingleNode("OUTPUT");
         // Removing any previous OUTPUT node makes each import replace the earlier output data
         // instead of adding to it.
         if (xnode != null) root.RemoveChild(xnode);
         xnode = doc.CreateElement("OUTPUT");
         root.AppendChild(xnode);
         ((XmlElement)xnode).SetAttribute("fileRTF", fileRTF);


         istr = "";
         int k = 0;

         this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

         int maxcount = righe;
         // n counts every line read, so the progress bar tracks position against the line count
         // from the conversion.
         progressbar.Maximum = maxcount;
         int n = 0;
         try
         {

            // leggo la prima linea
            linea = sr1.ReadLine();
            n++;

            while (linea != null)
            {
               // ---------------- STAMPA PROGETTO S.L.U. - AZIONI S.L.V. - E.F.S.
               // ---------------- STAMPA VERIFICHE S.L.U.

               progressbar.Value = n;

               // A section is parsed only when its header also contains "LEGNO"; the break after
               // parsing means only the first such section is read.
               if (linea.Contains("STAMPA PROGETTO S.L.U.") || linea.Contains("STAMPA VERIFICHE S.L.U."))
               {
                  if (linea.Contains("LEGNO"))
                  {
                     try
                     {
                        // The target node is emptied if present, otherwise created, so rows from
                        // this import are not mixed with stale ones.
                        xv = xnode.SelectSingleNode("DURATA_CARICO_COMBINAZIONI");
                        if (xv != null) xv.InnerXml = "";
                        else
                        {
                           xv = doc.CreateElement("DURATA_CARICO_COMBINAZIONI");
                           xnode.AppendChild(xv);
                        }

                        istr = "";

                        int cnt = 0;
                        string lstcolumn = "";

                        // leggo le prossime linee
                        while (lglb == true)
                        {
                           // Header lines are read until one containing "n.ro"; reaching end of
                           // file here returns from the method, the finally block closes the
                           // reader, and the XML is not saved.
                           linea = sr1.ReadLine();
                           n++;
                           if (linea == null) return;

                           // Each header keyword found appends a tag, for example
                           // "|serv|durata|kmod|gamma"; lstcolumn later decides which optional
                           // columns each data row contains.
                           if (linea.ToLower().Contains("serv")) { lstcolumn += "|serv"; cnt++; }
                           if (linea.ToLower().Contains("durata")) { lstcolumn += "|durata"; cnt++; }
                           if (linea.ToLower().Contains("kmod")) { cnt++; lstcolumn += "|kmod"; }
                           if (linea.ToLower().Contains("gamma")) { cnt++; lstcolumn += "|gamma"; }

                           campi = linea.Split('\t');
                           l = 0;
                           // A blank first field means the line starts with a tab, so every column
                           // index shifts by one.
                           if (campi[0].Trim() == "") l = 1;

                           if (campi.Length > l + 1) campi[l + 1].ToLower().Contains("comb");

                           if (linea.ToLower().Contains("n.ro") == true)
                           {
                              // devo considerare anche la classe di servizio
                              if (linea.ToLower().Contains("kg/cmq"))
                              {
                                 // The unit is stored as the UM attribute and stays empty unless
                                 // the "n.ro" header line mentions kg/cmq.
                                 istr = "kg/cmq";
                              }
                              break;
                           }
                        }
                        ((XmlElement)xv).SetAttribute("UM", istr);

                        // The first data row follows directly after the "n.ro" header row.
                        linea = sr1.ReadLine();
                        n++;
                        if (linea == null) return;
                        campi = linea.Split('\t');
                        l = 0;
                        if (campi[0].Trim() == "") l = 1;

                        string material_old = "";
                        while (lglb == true)
                        {
                           // leggo le informazioni

                           k = l;
                           xnode1 = doc.CreateElement("combinazione");
                           xv.AppendChild(xnode1);

                           // An empty material cell means the row belongs to the material named on
                           // an earlier row, carried forward in material_old.
                           istr = campi[k++].Trim();
                           if (istr != "")
                           {
                              ((XmlElement)xv).SetAttribute("materiale", material_old);
                              material_old = istr;
                           }
                           ((XmlElement)xnode1).SetAttribute("materiale", material_old);


                           // k walks the fields in header order: material, optional service class,
                           // number, optional duration, kmod and gamma, then fmd, fcd, ftd, fvd;
                           // with all optional columns present and l = 0, fvd is campi[9].
                           if (lstcolumn.Contains("serv"))
                           {
                              istr = campi[k++].Trim();
                              if (istr != "") ((XmlElement)xnode1).SetAttribute("classe_servizio", istr);
                           }

                           // The combination number is also used to find the matching
                           // CARATTERISTICHE_COMBINATE_ASTE node under any child of ROOT, which
                           // then receives the duration.
                           istr = campi[k++].Trim();
                           ((XmlElement)xnode1).SetAttribute("numero", istr);

                           // cerco la combinazione nel file di input e la completo con i dati da quello di output
                           xcomb = xnode.ParentNode.SelectSingleNode("*/CARATTERISTICHE_COMBINATE_ASTE[@combinazione='" + istr + "']");



                           int id = 0;
                           if (lstcolumn.Contains("durata"))
                           {
                              istr = campi[k++].Trim().ToLower();
                              ((XmlElement)xnode1).SetAttribute("durata", istr);
                              if (xcomb != null) ((XmlElement)xcomb).SetAttribute("durata", istr);

                              // Later matches win. "breve" gives idurata 3. A non-empty text that
                              // matches none of the words is stored as 0.
                              if (istr.Contains("lunga")) id = 1;
                              if (istr.Contains("media")) id = 2;
                              if (istr.Contains("breve")) id = 3;
                              if (istr.Contains("istant")) id = 4;
                              if (istr != "") ((XmlElement)xnode1).SetAttribute("idurata", id.ToString());
                           }


                           if (lstcolumn.Contains("kmod"))
                           {
                              istr = campi[k++].Trim();
                              if (istr != "") ((XmlElement)xnode1).SetAttribute("kmod", istr);
                           }
                           if (lstcolumn.Contains("gamma"))
                           {
                              istr = campi[k++].Trim();
                              if (istr != "") ((XmlElement)xnode1).SetAttribute("gamma", istr);
                           }


                           // These four strength values are always read; a row too short for them
                           // throws, which the catch below reports.
                           istr = campi[k++].Trim();
                           if (istr != "") ((XmlElement)xnode1).SetAttribute("fmd", istr);

                           istr = campi[k++].Trim();
                           if (istr != "") ((XmlElement)xnode1).SetAttribute("fcd", istr);


                           istr = campi[k++].Trim();
                           if (istr != "") ((XmlElement)xnode1).SetAttribute("ftd", istr);

                           istr = campi[k++].Trim();
                           if (istr != "") ((XmlElement)xnode1).SetAttribute("fvd", istr);

                           // leggo la prossima linea
                           linea = sr1.ReadLine();
                           n++;
                           // The table ends at end of file or at the first row with fewer than
                           // five tab-separated fields.
                           if (linea == null) break;
                           campi = linea.Split('\t');

                           if (campi.Length < 5) break;
                        }

                        istr = "";
                        // Any optional column not found in the header is listed in a warning so
                        // the user can enter those values by hand.
                        if (!lstcolumn.Contains("serv")) istr += "classe di servizio \n";
                        if (!lstcolumn.Contains("durat")) istr += "durata minima del carico \n";
                        if (!lstcolumn.Contains("gamma")) istr += "coeff. sicurezza parz. materiale (gamma) \n";
                        if (!lstcolumn.Contains("kmod")) istr += "kmod \n";

                        if (istr != "") System.Windows.Forms.MessageBox.Show("Attenzione! Dal tabulato 'STAMPA PROGETTO S.L.U. - AZIONI S.L.V. - LEGNO' non " +
                                                                                                "è stato possibile ricavare i seguenti dati:\n " + istr +
                                                                                                "\n Verificare manualmente i dati mancanti");

                     }
                     catch (Exception)
                     {
                        // Rows appended before the failure stay in the document and are still
                        // saved.
                        MessageBox.Show("Errore in fase di lettura dei dati di output : \n VERIFICHE ASTE SLU");
                     }

                     istr = "";
                     // Leaving the outer loop here stops the scan once the timber section is done.
                     break;
                  }
               }


               // Only the outer scan advances here; the inner table loop may already have hit end
               // of file.
               if (linea == null) break;
               // leggo la prossima linea
               linea = sr1.ReadLine();
               n++;
               if (linea == null) break;
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show("Errore nella lettura dei dati output CDS. \n " + ex.Message);
         }
         finally
         {
            // The reader is closed whether the scan finishes, breaks, returns or throws.
            sr1.Close();
            sr1.Dispose();
         }


         // salvo il file xml
         try { doc.Save(pathfileXml); }
         catch (System.Exception ex)
         { MessageBox.Show("Impossibile salvare il file Output CDS\n" + ex.Message); }

         this.Cursor = System.Windows.Forms.Cursors.Default;

         // cancello il file 
         using (sr1 = new StreamReader(pathfileInput)) { sr1.Close(); sr1.Dispose(); }
         // Failure to delete the temporary text file is ignored.
         try { File.Delete(pathfileInput); }
         catch { }


         // confronto i dati della durata del carico con quelli delle combinazioni
         verifica_durata_combinazioni_CDS();

         // ricrea il nodo combinazioni_carichi e calcola la quantità massima di combinazioni di
         // carico necessari per l'iterazione tensioni/deformazioni
         crea_nodo_combinazioni_carichi_CDS(xnode, null);

         // saved = false marks the project as having unsaved changes after the import.
         visualizza_combinazioni();
         saved = false;
      }
   }
}
