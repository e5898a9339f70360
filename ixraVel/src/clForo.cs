/*
 * Holds one foro record as public fields and converts it to and from an XML element named "foro".
 * xml_write builds an element whose attributes mirror most of the fields. xml_read fills an
 * existing instance from such a node, and any attribute that is absent leaves the field's
 * initializer value in place. Both methods must use the same attribute names and the same '|'
 * separator for Pin.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace ixraVel
{
	/// <summary>
	/// informazioni del foro
	/// </summary>
	public class clForo
	{

		public int numero;
		public string nome;
		public double d;
		public double dist_lato_long;
		public double dist_lato_trasv;
		/// <summary>
		/// Defaults to 1, and stays 1 after loading a node that has no "gioco" attribute.
		/// </summary>
		public double gioco = 1;
		/// <summary>
		/// Holds three components, but only Pin[0] and Pin[1] are written and read, so Pin[2] keeps
		/// whatever value the instance already had.
		/// </summary>
		public double[] Pin = new double[3];
		/// <summary>
		/// A value of -1 survives loading when the "fila" attribute is absent.
		/// </summary>
		public int fila = -1;
		/// <summary>
		/// Neither xml_write nor xml_read handles this field, so a loaded instance keeps 1 here.
		/// </summary>
		public int has_connettore = 1;
		/// <summary>
		/// Like fila, this field keeps -1 unless the node carries a "pos_file" attribute.
		/// </summary>
		public int pos_file = -1;
		public double perc_Fm;
		public string tag = "";
		/// <summary>
		/// classe foro
		/// </summary>
		public clForo() { }

		//metodo di scrittura xml_write
		public XmlNode xml_write(ref XmlDocument Doc)
		{
			// The element is created by Doc but not appended to it, so the caller decides where it
			// goes in the tree.
			XmlNode xmlRaceElem;

			// Numbers below use ToString() with the current culture. Reading them back depends on
			// the clFunctionsGen converters accepting that same decimal format.
			xmlRaceElem = Doc.CreateElement("foro");

			#region sezione riguardante la scrittura delle informazioni nell'xml_write
			((XmlElement)xmlRaceElem).SetAttribute("numero", numero.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("nome", nome);
			((XmlElement)xmlRaceElem).SetAttribute("d", d.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("gioco", gioco.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("dist_lato_long", dist_lato_long.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("dist_lato_trasv", dist_lato_trasv.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("Pin", Pin[0].ToString() + "|" + Pin[1].ToString());
			((XmlElement)xmlRaceElem).SetAttribute("fila", fila.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("pos_file", pos_file.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("perc_Fm", perc_Fm.ToString());
			((XmlElement)xmlRaceElem).SetAttribute("tag", tag.ToString());


			#endregion

			// The caller must append the returned node, or it never appears in the saved document.
			return xmlRaceElem;
		}

		//metodo di lettura xml_read
		public void xml_read(XmlNode xN)
		{

			// Holds the raw "Pin" text, for example "12.5|30", which splits into Pin[0]=12.5 and
			// Pin[1]=30.
			String newpin = "";
			// A counter that is incremented before each attribute, so the message box shows which
			// attribute failed. For example, 7 means Pin and 11 means tag.
			int l = 0;
			// Each attribute has its own try block, so a bad value is reported and loading
			// continues with the next attribute.
			l++; if ((xN.Attributes.GetNamedItem("numero") != null)) { try { numero = (clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("nome") != null)) { try { nome = (xN.Attributes.GetNamedItem("nome").Value); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("d") != null)) { try { d = (clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("d").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("gioco") != null)) { try { gioco = (clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gioco").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("dist_lato_long") != null)) { try { dist_lato_long = (clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_lato_long").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("dist_lato_trasv") != null)) { try { dist_lato_trasv = (clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dist_lato_trasv").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			// If the text has no '|', index [1] throws after Pin[0] has already been assigned, so
			// Pin[0] is updated and Pin[1] keeps its old value.
			l++; if ((xN.Attributes.GetNamedItem("Pin") != null)) { try { newpin = (xN.Attributes.GetNamedItem("Pin").Value); Pin[0] = clFunctionsGen.func_converti_string_to_db(newpin.Split('|')[0]); Pin[1] = clFunctionsGen.func_converti_string_to_db(newpin.Split('|')[1]); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("fila") != null)) { try { fila = (clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("fila").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("pos_file") != null)) { try { pos_file = (clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("pos_file").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			l++; if ((xN.Attributes.GetNamedItem("perc_Fm") != null)) { try { perc_Fm = (clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("perc_Fm").Value)); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
			// The read tag replaces the "" default only when the attribute exists.
			l++; if ((xN.Attributes.GetNamedItem("tag") != null)) { try { tag = (xN.Attributes.GetNamedItem("tag").Value); } catch (Exception ex) { MessageBox.Show("Impossibile caricare correttamente i dati foratura.\n Errore in fase di lettura.\n" + l.ToString() + "\n" + ex.Message); } }
		}
	}

}
