/*
 * Holds one aluminium rod (an identifier, a free name and description, a section and an aluminium
 * material) and moves it to and from XML. inizializza fills in a default section and builds the
 * material from it. xml_read reads three optional attributes and two optional child nodes, and
 * xml_write builds an AstaAlluminio element from the same data. Errors in the attributes are
 * returned as a list, while errors in the section or material are shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel {
    /// <summary>
    /// proprietà all'alluminio 
    /// </summary>
    public class clAlluminio {

    }


    /// <summary>
    /// Classe che definisce un'asta in alluminio
    /// </summary>
    public class clAstaAlluminioXXXX {

        /// inizializzo in valori standards all'asta
        public void inizializza() {
            sezione.tipo = 5;
            sezione.s = 10;
            sezione.b = 200;
            sezione.h = 200;
            sezione.numero = 1;
            // imposta_Pline is called only after the type, thickness, sizes and count above have
            // been assigned.
            sezione.imposta_Pline();
            // A new material replaces the old one, and its thickness is copied from the section
            // (10) before its mechanical properties are set with 0 and an empty string.
            materiale = new clMaterialeAlluminio();
            materiale.spessore = sezione.s;
            materiale.imposta_caratteristiche_meccaniche(0, "");
        }


        /// Numero di identificazione dell'asta
        public int numero = 1;

        /// nome libero per identificazione/organizzazione
        public string nome = "";

        /// descrizione libera per identificazione/organizzazione
        public string descrizione = "";


        /// Sezione dell'asta
        public clSezione sezione = new clSezione();

        /// Materiale dell'asta
        public clMaterialeAlluminio materiale = new clMaterialeAlluminio();

        /// Classi delle sezioni
        public List<double[]> ListClassiSezioni= new List<double[]>();

        /// lettura da file xml
        /// <param name="xN">xmlNode di riferimento</param> 
        /// restituisce una lista di stringhe con eventuali errori 
        public List<string> xml_read(XmlNode xN) {
            XmlNode nodo;
            // Collects the messages for failed attribute reads; the caller gets it back even when
            // it is empty.
            List<string> errori = new List<string>();


            /// numero
            if (xN.Attributes.GetNamedItem("numero") != null) {
                try {
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                } catch (Exception e) {
                    errori.Add("Impossibile caricare correttamente i dati della trave in alluminio.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            /// nome
            if (xN.Attributes.GetNamedItem("nome") != null) {
                try {
                    nome = xN.Attributes.GetNamedItem("nome").Value;
                } catch (Exception e) {
                    errori.Add("Impossibile caricare correttamente i dati della trave in alluminio.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            /// descrizione
            if (xN.Attributes.GetNamedItem("descrizione") != null) {
                try {
                    descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                } catch (Exception e) {
                    errori.Add("Impossibile caricare correttamente i dati della trave in alluminio.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            /// sezione
            nodo = xN.SelectSingleNode("sezione");
            if (nodo != null) {
                try {
                    // The section is replaced before it is read, so a read that throws partway
                    // leaves a new, partly filled section on the rod.
                    sezione = new clSezione();
                    sezione.xml_read(nodo);
                } catch (Exception e) {
                    // This failure goes to a message box and is not added to errori.
                    MessageBox.Show("Impossibile caricare correttamente i dati dell'asta in alluminio.\n Errore in fase di lettura.\n\n"+e.Message);
                }
            }

            /// materiale
            nodo = xN.SelectSingleNode("MaterialeAlluminio");
            // The same pattern as the section applies here: a fresh material is read from the
            // child named MaterialeAlluminio.
            if (nodo != null) {
                try {
                    materiale = new clMaterialeAlluminio();
                    materiale.xml_read(nodo);
                } catch (Exception e) {
                    MessageBox.Show("Impossibile caricare correttamente i dati del materiale alluminio.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            // The list holds only attribute errors, so an empty list does not mean the section and
            // material were read.
            return errori;
        }

        /// scrittura dati su xml
        /// <param name="xDoc">documento xml di riferimento</param>
        /// restituisce uno xmlNode
        public XmlNode xml_write(ref XmlDocument xDoc) {
            XmlNode node = xDoc.CreateElement("AstaAlluminio");
            (node as XmlElement).SetAttribute("numero", numero.ToString());
            (node as XmlElement).SetAttribute("nome", nome);
            (node as XmlElement).SetAttribute("descrizione", descrizione);

            // The material is appended first and the section second; xml_read looks up children by
            // name, so this order does not matter when reading.
            XmlNode subnode = materiale.xml_write(ref xDoc);
            node.AppendChild(subnode);

            subnode = sezione.xml_write(ref xDoc);
            node.AppendChild(subnode);

            return node;
        }



    }
}
