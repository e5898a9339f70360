using System;
using System.Collections.Generic;

using System.Windows.Forms;
using VDProLib5;
using System.Xml;

using System.Management;
using System.Linq;


namespace ixraVel
{
    public partial class frmMain : System.Windows.Forms.Form
	{
		#region VARIABILI



		//STAMPA


		#endregion

		private bool verifica_geometria_unione_aste_alluminio(ref clUnione unione, ref AxVDProLib5.AxVDPro VD)
		{
			string imgDGEsec = "";
			string frase = "";
			bool errore = false;

			report.Clear();

			if (errore)
			{
				frase = "numero di travi non congruente con il tipo di unione";
				report.Add(frase);
				MessageBox.Show(frase);
				return false;
			}

			if (unione == null)
			{
				frase = "unione non impostata correttamente.\n impossibile proseguire con la verifica e il disegno";
				report.Add(frase);
				MessageBox.Show(frase);
				return false;
			}

			if (unione.xStampa != null && unione.xStampa.Attributes.GetNamedItem("imgDGEsec") != null)
			{
				imgDGEsec = unione.xStampa.Attributes.GetNamedItem("imgDGEsec").Value;
			}
			if (!imgDGEsec.Contains("|2D|")) { imgDGEsec += "|2D|"; }
			if (unione.xStampa != null) { ((XmlElement)unione.xStampa).SetAttribute("imgDGEsec", imgDGEsec); }



			#region geometria_viste
			double quotaX = 0d;//quota sull'asse generale X
			double quotaY = 0d;//quota sull'asse generale Y
			double quotaZ = 0d;//quota sull'asse generale Z

			string tabella_borders = StampaSetting_Gen.tabella_borders;


			if (unione.xStampa != null) { ((XmlElement)unione.xStampa).SetAttribute("imgDG", "3D|VISW|WIRE|2D|"); }

			int N_travi = 0;
			foreach (clAstaGen asta_gen in unione.aste_gen)
			{
				if (asta_gen != null)
				{
					asta_gen.disegna = asta_gen.esiste;

					if (asta_gen.esiste != 0)
					{
						N_travi++;
						clAstaAcciaio trave = asta_gen.asta_acciaio;
						if (trave != null)
						{
							//PROFILO
							if (trave.ListSezioni.Count < 2) { asta_acciaio_imposta_da_archivio(trave); }
							if (trave.sezione == null)
							{
								MessageBox.Show("Impossibile caricare i dati della sezione in acciaio");
								trave.sezione = new clSezione();
							}
							if (trave.L <= 0d) { trave.L = 600d; }
							if (trave.sezione.tipologia == "U")
							{
								trave.sezione.a = trave.sezione.s;
							}

							trave.sezione.imposta_Pline();
							if (trave.sezione.A == 0d && trave.sezione.id != "")
							{
								trave.xSezione = clFunctionsGen.archivio_componenti_get_xml_componente("profili_acciaio", "id", trave.sezione.id);
								if (trave.xSezione == null)
								{
									trave.xSezione = clFunctionsGen.archivio_componenti_get_xml_componente("profili_acciaio", "name", trave.sezione.nome);
								}
								trave.sezione.imposta_sezione_da_xml(trave.xSezione);
							}
							trave.sezione.calcola_dati_sezione();

							//MATERIALE
							imgDGEsec = "";

							double Rx_rad = trave.Rxy * Math.PI / 180;
							double cos = Math.Cos(Rx_rad);
							double sin = Math.Sin(Rx_rad);
							double tan = Math.Tan(Rx_rad);
							trave.alluminio.imposta_caratteristiche_meccaniche(0d, "");

							#region geometria_vista_3D
							//creo una matrice con le nuove coordinate in generale 
							trave.MatrX = (vdmatrix)VD.CreateInstance(VdConstObjectType.vdMatrix);
							//reset matrice
							trave.MatrX.Init();



							quotaX = (N_travi - 1) * 500;
							quotaY = 0;
							quotaZ = 0;



							trave.Pins = new double[] { quotaX, quotaY, quotaZ };
							trave.MatrX.Translate(trave.Pins[0], -trave.Pins[1], trave.Pins[2]);
							#endregion

							trave.alluminio.imposta_caratteristiche_meccaniche(0d, "");//questo è la resistenza caratteristica a trazione
							asta_gen.verifica_asta_alluminio();
						}
					}
				}
			}
			#endregion
			return true;
		}
		
		

		
	}

	
}
