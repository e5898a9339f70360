/*
 * Sets up the main form's drawing resources and project state: default layers and palette slots on
 * a drawing control, dimension styles, a small archive of rectangular sections, panel and report
 * view toggles, and the creation of new and demo structures. nuova_struttura_PF is the central
 * path. It clears both drawing views, resolves the structure type, builds and initialises
 * struttura_platformframe against Progetto, applies imposta_layers_default to VD1 and VD2, copies
 * structure parameters into Progetto.ParametriCalcolo, and finally shows startup hints as XML
 * messages in the web report. nuovo_progetto_demo sets Glob_mode2 first, because
 * nuova_struttura_PF reads it to pick the type, then generates, loads and optionally verifies the
 * demo structure. State shared across these methods includes Progetto, struttura_platformframe,
 * Glob_mode, Glob_mode2 and the static frmMain archives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using VDProLib5;

namespace ixraVel
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Fills the given drawing control with a hatch block, one layer per material, one layer
        /// per element class with its own palette slot, and a set of fixed-colour layers, then
        /// saves the layer colour strings. Most layers go through find-or-add, so calling it again
        /// on the same document reuses them. nuova_struttura_PF calls it once for VD1 and once for
        /// VD2.
        /// </summary>
        public void imposta_layers_default(ref AxVDProLib5.AxVDPro VD)
        {
            vdLayer layer;

            short red;
            short green;
            short blue;
            string[] tmpColor = new string[] { "0", "0", "0" };

            // Palette slots are handed out in order, one per element class: piastra 1, steel bar
            // 2, trave 3, connettore 4, CA bar 5, saldatura 6, carico 7; the foundations layer
            // later reuses slot 5.
            short colorindex_start = 1;

            //************testi
            clFunctionDisegna.VD_text_styles_set(ref VD, Progetto.settings.dxf_text_styles, -1, Progetto.settings);


            //************block HATCH concrete
            vdBlock block = VD.ActiveDocument.Blocks.Add(blkHatchConcrete_name, this.P0);

            // Three vertices make a triangle; each AddPolyLine below places a copy of the same
            // shape.
            double[,] pointlist = new double[,]
            {{-10, -10},
            {12, -12}, 
            {-1, 14}};
            vdPolyline pline = block.AddPolyLine(pointlist);
            // This copy stays closed at its original position.
            pline = block.AddPolyLine(pointlist);
            pline.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;

            pline = block.AddPolyLine(pointlist);
            pline.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
            // Rotation comes before the move so the shape turns about P0 and is then shifted;
            // swapping the two would rotate the already moved triangle about P0 and swing it
            // elsewhere (here 45 degrees, then offset by 50, 100).
            pline.Rotate(this.P0, PI / 4);
            pline.Move(this.P0, new double[] { 50, 100 });

            pline = block.AddPolyLine(pointlist);
            pline.Flag = VdConstPlineFlag.VD_PLINE_CLOSED;
            // Same pattern with 30 degrees and an offset of -40, 150.
            pline.Rotate(this.P0, PI / 6);
            pline.Move(this.P0, new double[] { -40, 150 });

            block.AddPoint(new double[] { -20, 60 });
            block.AddPoint(new double[] { -30, 80 });
            block.AddPoint(new double[] { -10, 180 });


            // One layer per material named after m.nome, with the material's pen colour string;
            // unlike the blocks below, no FindName lookup precedes Add.
            foreach (clMateriale m in materiali)
            {
                layer = VD.ActiveDocument.Layers.Add(m.nome);
                layer.Label = m.nome;
                layer.LayerName = m.nome;

                layer.PenColor.StringValue = m.pencolor;
            }


            // A new clPiastra is built only to read its default layer name and colour string.
            clPiastra piastra = new clPiastra();
            layer = VD.ActiveDocument.Layers.FindName(piastra.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(piastra.layername);
            }
            layer.Label = "piastra";
            layer.PenColor.StringValue = piastra.colorstring;
            // The pen takes the next palette slot after its colour string is set, and the slot's
            // RGB is then written from that same string below.
            layer.PenColor.ColorIndex = colorindex_start;
            colorindex_start += 1;

            // Colour strings have the form "(r,g,b)": Substring(1, Length - 2) drops the brackets,
            // so "(82,128,152)" becomes "82,128,152" and splits into three parts; short.Parse
            // throws when the string has another shape or fewer than three parts.
            tmpColor = piastra.colorstring.Substring(1, piastra.colorstring.Length - 2).Split(new char[] {','});
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]); 
            // Writes the parsed RGB into this layer's palette slot and sets that slot's
            // transparency; each element class below uses its own value (1, 0.5, 0.4, 0.3).
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 1);

            clAstaAcciaio asta_acciaio = new clAstaAcciaio();
            layer = VD.ActiveDocument.Layers.FindName(asta_acciaio.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(asta_acciaio.layername);
            }
            layer.Label = asta_acciaio.layername;
            layer.PenColor.StringValue = asta_acciaio.colorstring;
            layer.PenColor.ColorIndex = colorindex_start;
            // Stores the steel bar layer name on the form for use elsewhere.
            this.Layer_aste_acciaio = asta_acciaio.layername;
            colorindex_start += 1;

            tmpColor = asta_acciaio.colorstring.Substring(1,asta_acciaio.colorstring.Length-2).Split(new char[] { ',' });
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]); 
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 0.5);

            clTrave trave = new clTrave();//trave colorstring
            layer = VD.ActiveDocument.Layers.FindName(trave.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(trave.layername);
            }
            layer.Label = "trave_legno";
            layer.PenColor.StringValue = trave.colorstring;
            layer.PenColor.ColorIndex = colorindex_start;
            colorindex_start += 1;

            tmpColor = trave.colorstring.Substring(1,trave.colorstring.Length-2).Split(new char[] { ',' });
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]); 
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 0.4);

            clConnettore connettore = new clConnettore();
            layer = VD.ActiveDocument.Layers.FindName(connettore.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(connettore.layername);
            }
            layer.Label = "bullone";
            layer.PenColor.StringValue = connettore.colorstring;
            layer.PenColor.ColorIndex = colorindex_start;
            colorindex_start += 1;

            tmpColor = connettore.colorstring.Substring(1,connettore.colorstring.Length-2).Split(new char[] { ',' });
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]); 
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 1);

            clAstaCA asta = new clAstaCA();
            layer = VD.ActiveDocument.Layers.FindName(asta.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(asta.layername);
            }
            layer.Label = asta.layername;
            layer.PenColor.StringValue = asta.colorstring;
            // The CA slot number is kept so the foundations layer can point at the same slot at
            // the end of the method.
            short layer_CA_ColorIndex = colorindex_start;
            layer.PenColor.ColorIndex = colorindex_start;
            colorindex_start += 1;
            tmpColor = asta.colorstring.Substring(1, asta.colorstring.Length - 2).Split(new char[] { ',' });
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]); 
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 0.3);

            clSaldatura cordone = new clSaldatura();//cordon
            layer = VD.ActiveDocument.Layers.FindName(cordone.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(cordone.layername);
            }
            layer.Label = cordone.layername;
            layer.PenColor.StringValue = cordone.colorstring;
            layer.PenColor.ColorIndex = colorindex_start;
            colorindex_start += 1;
            layer.PenColor.StringValue = cordone.colorstring;

            tmpColor = cordone.colorstring.Substring(1, cordone.colorstring.Length - 2).Split(new char[] { ',' });
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]);
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 0.3);

            clCarico carico = new clCarico();
            layer = VD.ActiveDocument.Layers.FindName(carico.layername);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(carico.layername);
            }
            layer.Label = "carico";
            layer.PenColor.StringValue = carico.colorstring;
            layer.PenColor.ColorIndex = colorindex_start;
            colorindex_start += 1;

            tmpColor = carico.colorstring.Substring(1, carico.colorstring.Length - 2).Split(new char[] { ',' });
            red = short.Parse(tmpColor[0]);
            green = short.Parse(tmpColor[1]);
            blue = short.Parse(tmpColor[2]);
            VD.Palette.RGBToVdColorIndex(red, green, blue, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 1);


            // From here on, layers get a colour string only and take no palette slot or
            // transparency.
            layer = VD.ActiveDocument.Layers.FindName(this.Layer_linee_costruzione);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_linee_costruzione);
            }
            layer.Label = "linee_costruzione";
            layer.PenColor.StringValue = "(200,200,200)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_quote);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_quote);
            }
            layer.Label = "quote";
            layer.PenColor.StringValue = "(134,134,134)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_tratteggio);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_tratteggio);
            }
            layer.Label = this.Layer_tratteggio;
            layer.PenColor.StringValue = "(200,200,200)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_testi);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_testi);
            }
            layer.Label = this.Layer_testi;
            layer.PenColor.StringValue = "(80,80,80)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_sezioni);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_sezioni);
            }
            layer.Label = this.Layer_sezioni;
            // Index 1 is the slot filled from the piastra colour above.
            layer.PenColor.ColorIndex = 1;

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_carichi);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_carichi);
            }
            layer.Label = this.Layer_carichi;
            layer.PenColor.StringValue = "(255,0,0)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_pannelli);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_pannelli);
            }
            layer.Label = this.Layer_pannelli;
            layer.PenColor.StringValue = "(111,149,106)";


            layer = VD.ActiveDocument.Layers.FindName(this.Layer_fili);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_fili);
            }
            // This layer gets a label but no colour.
            layer.Label = Layer_fili;

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_solai);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_solai);
            }
            layer.Label = this.Layer_solai;
            layer.PenColor.StringValue = "(148,162,180)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_pareti);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_pareti);
            }
            layer.Label = this.Layer_pareti;
            layer.PenColor.StringValue = "(128,64,0)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_pilastri);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_pilastri);
            }
            layer.Label = this.Layer_pilastri;
            layer.PenColor.StringValue = "(120,32,6)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_travi);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_travi);
            }
            layer.Label = this.Layer_travi;
            layer.PenColor.StringValue = "(120,32,6)";

            layer = VD.ActiveDocument.Layers.FindName(this.Layer_fondazioni);
            if (layer == null)
            {
                layer = VD.ActiveDocument.Layers.Add(this.Layer_fondazioni);
            }
            layer.Label = this.Layer_fondazioni;
            // The foundations layer shares the CA slot. These palette writes come after the CA
            // block's writes to that slot, so the fixed RGB 126,143,165 and transparency 0.5 are
            // the values the slot holds when the method returns.
            layer.PenColor.StringValue = asta.colorstring;
            layer.PenColor.ColorIndex = layer_CA_ColorIndex;
            VD.Palette.RGBToVdColorIndex(126, 143, 165, layer.PenColor.ColorIndex);
            VD.SetColorTrasparency(layer.PenColor.ColorIndex, 0.5);


            // Runs last so that every layer created or updated above is included.
            clFunctionsGen.VD_layers_colorstring_save(ref VD);
        }
        /// <summary>
        /// Finds or adds the "stile_quota_piante" dimension style and sizes it for a drawing scale;
        /// options containing "noth" leave the text height untouched.
        /// </summary>
        private void imposta_DimStylePiante(ref AxVDProLib5.AxVDPro VD, double scala, string options)
        {
            this.DimStylePiante = VD.ActiveDocument.DimStyles.FindName("stile_quota_piante");
            if (this.DimStylePiante == null)
            {
                this.DimStylePiante = VD.ActiveDocument.DimStyles.Add("stile_quota_piante");
            }

            // Non-positive scales become 1 and fractional scales are inverted, so 0.02 and 50 both
            // give 50.
            if (scala <= 0) scala = 1;
            if (scala < 1) scala = 1/scala;

            double TextHeight = 200;

            double dist_ext_line2 = 500;



            // With scala 50: text height 200/50 = 4, extension offsets 10/50 = 0.2 and 500/50 =
            // 10, and the linear factor below becomes 0.001*50 = 0.05.
            if (options.Contains("noth") == false) DimStylePiante.TextHeight = TextHeight / scala;
            DimStylePiante.DimLunit = VdConstLunits.VdLunUnits;
            DimStylePiante.ExtLineVisible = true;
            DimStylePiante.ExtLineDist1 = 10 / scala;
            DimStylePiante.ExtLineDist2 = dist_ext_line2 / scala;
            DimStylePiante.DecimalPrecision = 2;
            DimStylePiante.TextVerJust = VdConstDimTextVerJust.VdDTvjAbove;

            DimStylePiante.LinearScaleFactor = 0.001 * scala;
        }
        /// <summary>
        /// Runs the shared dimension style setup for the current Glob_mode first, then finds or
        /// adds the three named styles and keeps references to them on the form; none of their
        /// properties is set here.
        /// </summary>
        private void imposta_DimStyle(ref AxVDProLib5.AxVDPro VD)
        {
            clFunctionDisegna.imposta_DimStyle(ref VD, Glob_mode);

            this.DimStyle = VD.ActiveDocument.DimStyles.FindName("stile_quota");
            if (this.DimStyle == null)
            {
                this.DimStyle = VD.ActiveDocument.DimStyles.Add("stile_quota");
            }
            this.DimStyle2 = VD.ActiveDocument.DimStyles.FindName("stile_quota2");
            if (this.DimStyle2 == null)
            {
                this.DimStyle2 = VD.ActiveDocument.DimStyles.Add("stile_quota2");
            }
            this.DimStyle3 = VD.ActiveDocument.DimStyles.FindName("stile_quota3");
            if (this.DimStyle3 == null)
            {
                this.DimStyle3 = VD.ActiveDocument.DimStyles.Add("stile_quota3");
            }
        }

        /// <summary>
        /// Adds a layer to VD1 with a colour chosen by modello ("solaio" 254, "tirante" 155,
        /// "bullone" 154 with an RGB string). Nothing is added when nome equals the modello name or
        /// modello matches none of the three; for example, ("solaio_2", "solaio") adds a layer,
        /// while ("solaio", "solaio") does nothing. There is no lookup for an existing layer first.
        /// </summary>
        public void crea_layer(string nome, string modello)
        {
            vdLayer layer_new;
            if (modello == "solaio")
            {
                if (nome != "solaio")
                {
                    layer_new = VD1.ActiveDocument.Layers.Add(nome);
                    layer_new.Label = nome;
                    layer_new.LayerName = nome;
                    layer_new.PenColor.ColorIndex = 254;
                }
            }
            if (modello == "tirante")
            {
                if (nome != "tirante")
                {
                    layer_new = VD1.ActiveDocument.Layers.Add(nome);
                    layer_new.Label = nome;
                    layer_new.LayerName = nome;
                    layer_new.PenColor.ColorIndex = 155;
                }
            }
            if (modello == "bullone")
            {
                if (nome != "bullone")
                {
                    layer_new = VD1.ActiveDocument.Layers.Add(nome);
                    layer_new.Label = nome;
                    layer_new.LayerName = nome;
                    layer_new.PenColor.ColorIndex = 154;
                    layer_new.PenColor.StringValue = "(82,128,152)";
                }
            }
        }
        /// <summary>
        /// The materials archive is filled by reading the timber archive XML.
        /// </summary>
        private void crea_archivio_MaterialiAste()
        {
            clMaterialeAste mat = new clMaterialeAste();
            clMaterialeAste mat2 = new clMaterialeAste();

            leggi_ArchivioLegno_XML();
        }
        /// <summary>
        /// Appends three rectangular sections (type 5) to ArchivioSezioni. Each takes the first
        /// MaterialiAste entry with tipo 0; List.Find yields null when there is none, so
        /// MaterialiAste should be filled first.
        /// </summary>
        private void crea_archivio_SezioniAste()
        {
            clSezione sez = new clSezione();
            sez = new clSezione();
            sez.materiale = MaterialiAste.Find(m => m.tipo == 0);
            sez.tipo = 5;
            sez.b = 20;
            sez.h = 30;
            // Each size gets a "0" appended, so b=20, h=30 gives "L-Rett200x300".
            sez.descrizione = "L-Rett" + sez.b.ToString() + "0x" + sez.h.ToString() + "0";
            ArchivioSezioni.Add(sez);

            sez = new clSezione();
            sez.materiale = MaterialiAste.Find(m => m.tipo == 0);
            sez.tipo = 5;
            sez.b = 30;
            sez.h = 40;
            sez.descrizione = "L-Rett" + sez.b.ToString() + "0x" + sez.h.ToString() + "0";
            ArchivioSezioni.Add(sez);

            sez = new clSezione();
            sez.materiale = MaterialiAste.Find(m => m.tipo == 0);
            sez.tipo = 5;
            sez.b = 12;
            sez.h = 24;
            sez.descrizione = "L-Rett" + sez.b.ToString() + "0x" + sez.h.ToString() + "0";
            ArchivioSezioni.Add(sez);
        }

        /// <summary>
        /// Passes straight through to clFunctionsGen.
        /// </summary>
        private void asta_acciaio_imposta_da_archivio(clAstaAcciaio asta)
        {
            clFunctionsGen.asta_acciaio_imposta_da_archivio(asta); 
        }
        /// <summary>
        /// Creates and initialises a fresh Progetto, selects drawing sheet format 1, runs
        /// mode-specific setup for Glob_mode, copies two DXF options from the global Settings, and
        /// resets the static history.
        /// </summary>
        public void inizializza_progetto()
        {
            Progetto = new clProgetto();
            Progetto.inizializza();

            try
            {
                Progetto.settings.tavole_dxf_formato = 1;
                // Copies row 1 of the standard sheet dimension table into the two sheet dimension
                // entries.
                Progetto.settings.tavole_dxf_dim[0] = Progetto.settings.tavole_dxf_dim_std[Progetto.settings.tavole_dxf_formato, 0];
                Progetto.settings.tavole_dxf_dim[1] = Progetto.settings.tavole_dxf_dim_std[Progetto.settings.tavole_dxf_formato, 1];
            }
            catch { }
            if (Glob_mode == "struttura_PF")
            {
                // In this mode the whole new-structure path runs here, before the settings copied
                // below.
                this.nuova_struttura_PF("");
            }
            if (Glob_mode == "nodi")
            {
                Progetto.settings.tavole_dxf_Htext = 50;
                Progetto.settings.tavole_dxf_scala = 1;
            }
            // These two values come from the global Settings after the mode-specific setup.
            Progetto.settings.dxf_Layer_Testi_color = Settings.dxf_Layer_Testi_color;
            Progetto.settings.dxf_auto_correct = Settings.dxf_auto_correct;

            // History is static, so replacing it here discards the undo history of every earlier
            // project.
            frmMain.History = new clHistory();
            frmMain.History.reset();
        }
        /// <summary>
        /// The mode argument picks which side of split_VDRep_scelta is shown ("" or "disegna" shows
        /// panel 2, anything else panel 1), while toolbar visibility follows Glob_mode instead; any
        /// other Glob_mode leaves both toolbars as they were.
        /// </summary>
        public void imposta_form(string mode)
        {
            if (mode == "" || mode == "disegna")
            {
                split_VDRep_scelta.Panel1Collapsed = true;
                split_VDRep_scelta.Panel2Collapsed = false;
            }
            else
            {
                split_VDRep_scelta.Panel1Collapsed = false;
                split_VDRep_scelta.Panel2Collapsed = true;
            }

            splitContainer_VD1.Panel1Collapsed = true;

            if (Glob_mode == "nodi" || this.Glob_mode == "")
            {
                tstop_VD1_strutturaPF.Visible = false;
                tstop_VD1_unioni.Visible = true;
            }
            if (Glob_mode == "struttura_PF")
            {
                tstop_VD1_strutturaPF.Visible = true;
                tstop_VD1_unioni.Visible = false;
            }
        }
        /// <summary>
        /// An empty rtbname targets every view. Mode is matched case-insensitively ("rtb" shows the
        /// rich text box, "wb" the web browser), and any other mode switches nothing. A null mode
        /// throws on ToLower. RTB_report is only cleared, never shown or hidden, so ("", "WB",
        /// true) shows a blank browser and also empties RTB_report.
        /// </summary>
        public void imposta_RTB(string rtbname, string mode, bool clear)
        {
            if (rtbname == this.RTB_verifica.Name || rtbname == "")
            {
                if (mode.ToLower() == "rtb")
                {
                    this.RTB_verifica.Visible = true;
                    this.WBVerifiche.Visible = false;
                    this.RTB_verifica.Dock = System.Windows.Forms.DockStyle.Fill;
                    if (clear)
                    {
                        this.RTB_verifica.Text = "";
                    }
                }
            }
            if (rtbname == this.RTB_verifica.Name || rtbname == "")
            {
                if (mode.ToLower() == "wb")
                {
                    this.RTB_verifica.Visible = false;
                    this.WBVerifiche.Visible = true;
                    this.WBVerifiche.Dock = System.Windows.Forms.DockStyle.Fill;
                    if (clear)
                    {
                        this.WBVerifiche.Navigate("about:blank");
                        // Document can be null before any page has loaded, so the null-conditional
                        // call skips OpenNew in that case.
                        this.WBVerifiche.Document?.OpenNew(true);
                    }
                }
            }
            if (rtbname == this.RTB_report.Name || rtbname == "")
            {
                if (clear)
                {
                    if (clear)
                    {
                        this.RTB_report.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Builds a demo project of the type named in tipo. "BH" is tested after "PF", so a string
        /// containing both gives "BH"; a string containing neither returns before anything changes.
        /// </summary>
        private void nuovo_progetto_demo(string tipo)
        {
            string tmp = "";
            if (tipo.Contains("PF"))
            {
                tmp = "PF";
            }
            if (tipo.Contains("BH"))
            {
                tmp = "BH";
            }
            if (tmp == "")
            {
                return;
            }
            // Set before nuova_struttura_PF, which reads Glob_mode2 to choose the structure type.
            this.Glob_mode2 = tmp;
            this.nuova_struttura_PF("");
            Progetto.demo = 1;

            // The demo folder resolves to StartupPath\demo\demo_PF or demo_BH, and it becomes the
            // work, project and report directory.
            string demodir = Path.Combine(Application.StartupPath, "demo");
            demodir = Path.Combine(demodir, "demo_" + tmp);
            Progetto.DirWork = demodir;
            this.DirPrj = demodir;
            DirSaveRelazioni = demodir;

            // For type 1 the first wall's log options are set before generation; this needs
            // archivio_pareti to hold at least one wall.
            if (this.struttura_platformframe.tipo == 1)
            {
                clParete_PlatformFrame p = this.struttura_platformframe.archivio_pareti[0];
                p.loghouse.opt_viti_taglio = 2;
                p.loghouse.mas_Vrk_opt = 0;
                p.loghouse.mas_Klat_opt = 0;
            }

            // Generation comes first so that the demo wind and snow data and the automatic wind
            // load apply to the generated structure.
            this.genera_strutturaPF_da_input_semplificato();

            this.struttura_platformframe.imposta_vento_neve_demo(ref Progetto);
            clFunctionsGen.struttura_calcola_carico_vento_automatico(this.struttura_platformframe, Progetto, 0, 0, false);

            // Each floor beam takes the project's service class.
            foreach (clSolaioLegno sol in struttura_platformframe.SolaiLegno)
            {
                sol.trave.classe_servizio = Progetto.ParametriCalcolo.classe_servizio;
            }

            // The property grid is filled before the question box, and verification runs only on
            // Yes.
            this.compila_PG1("dati progetto", 0,0);
            string s = "Vuoi effettuare il calcolo della struttura?";
            DialogResult r = MessageBox.Show(s, "calcolo struttura", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == DialogResult.Yes)
            {
                this.verifica_struttura_PF();
            }
        }
        /// <summary>
        /// Resets both drawing views and the global joint, then rebuilds the structure. The type
        /// starts from the previous structure's tipo (0 when there is none) and is overridden by
        /// Glob_mode2 ("BH" 1, "PF" 0, "XLAM" 2); any other Glob_mode2 keeps the previous type.
        /// </summary>
        private void nuova_struttura_PF(string tag)
        {
            this.clear_VD2();
            this.clear_VD1();
            this.UnioneGlob = null;
            
            int tipo = 0;
            if (this.struttura_platformframe != null)
            {
                tipo = this.struttura_platformframe.tipo;
            }
            if (this.Glob_mode2 == "BH") tipo = 1;
            if (this.Glob_mode2 == "PF") tipo = 0;
            if (Glob_mode2 == "XLAM") tipo = 2;

            // Runs before the new structure object replaces the old one.
            this.nuovo_progetto("");

            this.struttura_platformframe = new clStruttura_platform_frame();
            this.struttura_platformframe.tipo = tipo;
            if (tag != "")
            {
                struttura_platformframe.tag = tag;
            }
            this.struttura_platformframe.inizializza(ref Progetto);
            // The button is re-enabled on every new structure, so a disabled state left by a
            // previous CDS project does not carry over.
            this.toolStripButton10.Enabled = true;
            if (this.struttura_platformframe.tipo == 2 &&
                this.struttura_platformframe.tag == "CDS")
            {//disabilita modifica cavi per cds
                this.toolStripButton10.Enabled = false;
            }
            this.RTB_report.Text = "";
            this.RTB_verifica.Text = "";
            this.WBVerifiche.Navigate("about:blank");
            // Progetto is created here only when none exists, so project settings made earlier
            // are kept; settings set later, such as the seismic option and the wind load, apply
            // to this instance.
            if (Progetto == null)
            {
                Progetto = new clProgetto();
                Progetto.inizializza();
            }

            foreach (clSolaioLegno sol in struttura_platformframe.SolaiLegno)
            {
                // Every floor beam is checked once right after initialisation.
                this.func_verifica_legno_trave(sol.trave);
            }

            if (this.struttura_platformframe.tipo == 1)
            {
                // Type 1 builds the log section archive before it is attached to the structure
                // below.
                this.crea_archivio_sezioni_log("");
            }

            this.struttura_platformframe.ListCrossSections_LOG = new List<clSezione>();
            // The freshly created list is replaced right away by the static archive reference, so
            // the structure and frmMain.ArchivioSezioniLog share one list and a change through
            // either shows in both.
            this.struttura_platformframe.ListCrossSections_LOG = frmMain.ArchivioSezioniLog;
            //verifica
            if (struttura_platformframe.ListCrossSections_LOG.Count == 0 && struttura_platformframe.tipo == 1)
            {
                // Only a warning; setup continues with an empty archive.
                MessageBox.Show("Attenzione! Archivio sezioni LOG vuoto!", "archivio sezioni", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (this.struttura_platformframe.tipo == 1)//BH
            {
                foreach (clParete_PlatformFrame p in struttura_platformframe.archivio_pareti)
                {
                    if (frmMain.ArchivioSezioniLog.Count > 0)
                    {
                        // Each wall's log section is copied from the archive entry that has the
                        // first entry's number; the Count guard keeps index 0 valid.
                        p.loghouse.sezione.copia_da_archivio_log(
                            frmMain.ArchivioSezioniLog, "",
                            frmMain.ArchivioSezioniLog[0].numero);
                    }
                    func_verifica_legno_trave(p.trave);
                }
            }

            if (this.struttura_platformframe.tipo == 2)//XLAM
            {
                // XLAM structures force seismic option 2 on the project.
                Progetto.ParametriCalcolo.calcolo_sismico_opt = 2;
            }

            // Glob_mode is switched to "struttura_PF" only after the tree view is filled, and
            // before the property grid and toolbar calls that take it as input.
            this.compila_TV("struttura_PF");
            this.Glob_mode = "struttura_PF";

            this.compila_PG1("dati progetto", 0,0);

            this.imposta_toolbar(this.Glob_mode);
            this.imposta_toolbar_PF("", 0);

            // Layers are applied to both drawing controls after the toolbars are set up.
            this.imposta_layers_default(ref this.VD1);
            this.imposta_layers_default(ref this.VD2);

            string classe_sisma_tag = "";
            // The "-CS-" tag is passed only when the seismic class bonus option equals 1.
            if (Progetto.ParametriCalcolo.Calcola_classe_sisma_bonus == 1)
            {
                classe_sisma_tag = "-CS-";
            }
            this.VisRis_Verifiche_tipi = this.struttura_platformframe.get_VisRis_VerificheTipi(classe_sisma_tag);

            file_config_leggi_setting_dxf();


            // Copies the structure's q, q0, kr and regH into the project's calculation parameters
            // and marks snow as present.
            Progetto.ParametriCalcolo.q = struttura_platformframe.q;
            Progetto.ParametriCalcolo.q0 = struttura_platformframe.q0;
            Progetto.ParametriCalcolo.kr = struttura_platformframe.kr;
            Progetto.ParametriCalcolo.regH = struttura_platformframe.regH;
            Progetto.ParametriCalcolo.neve_esiste = 1;

            // A new wind load object replaces the previous one on every new structure.
            Progetto.ParametriCalcolo.vento_carico = new clCarico();
            Progetto.ParametriCalcolo.vento_carico.distribuito = true;   // no composto, si distribuito
            Progetto.ParametriCalcolo.vento_carico.cat_var = 8; // vento
            Progetto.ParametriCalcolo.vento_carico.durata = 3; // istantaneo

            //***auth 
            if (Auth == 0 || modeTest|| Auth == 3)
            {
                XmlDocument doc_err = new XmlDocument();
                XmlNode nod_err = doc_err.CreateElement("messaggi");
                doc_err.AppendChild(nod_err);

                string val2 = "Una non corretta installazione del software può comportare dei malfunzionamenti.";
                clFunctionsGen.xml_add_msg_marked(nod_err, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", false);
                val2 = "La procedura corretta è:\n";
                val2 += "-   file di installazione -> tasto destro -> proprietà ->  'Annulla blocco' (se presente) -> 'applica'\n";
                val2 += "-   file di installazione -> tasto destro -> proprietà ->  esegui come amministratore\n\n";
                clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

                this.show_report_WB(ref nod_err, true, ref this.RTB_verifica, "");
            }

            //All'apertura del programma informo utente sul salvataggio automatico
            if (Progetto.settings.SaveAuto)
            {
                XmlDocument doc_err = new XmlDocument();
                XmlNode nod_err = doc_err.CreateElement("messaggi");
                doc_err.AppendChild(nod_err);

                string val2 = "";
                if (Progetto.settings.SaveAutoStep > 1)
                {
                    val2 = "Salvataggio automatico è attivo e impostato per esecuzione ogni " + Progetto.settings.SaveAutoStep.ToString() + " modifiche dei dati.\n";
                    val2 += "E' possibile variare lo step di salvataggio dai parametri di Progetto";
                    clFunctionsGen.xml_add_msg_marked(nod_err, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                    clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                }
                val2 = "Per rendere più veloci le procedure di input e verifica puoi disattivare il SALVATAGGIO AUTOMATICO";
                clFunctionsGen.xml_add_msg_marked(nod_err, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", false);
                val2 = "Procedura:\n - dalla toolbar della maschera input dati (in alto a destra) -> Salva Auto ON (per disattivare il salvataggio automatico)\n";
                val2 += "- dal menu ad albero (destra) -> dati progetto -> Salva. auto = NO";
                clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

                this.show_report_WB(ref nod_err, true, ref this.RTB_verifica, "");
            }
            else
            {
                // With auto-save off, the message says so and explains how to turn it on.
                XmlDocument doc_err = new XmlDocument();
                XmlNode nod_err = doc_err.CreateElement("messaggi");
                doc_err.AppendChild(nod_err);
                
                string val2 = "il SALVATAGGIO AUTOMATICO dei dati è disattivato";
                clFunctionsGen.xml_add_msg_marked(nod_err, "", "SUGGERIMENTI", "SUGGERIMENTI", "", true);
                clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", false);
                val2 = "Per attivarlo:\n - dalla toolbar della maschera input dati (in alto a destra) -> Salva Auto OFF (per attivare il salvataggio automatico)\n";
                val2 += "- dal menu ad albero (destra) -> dati progetto -> Salva. auto = SI";
                clFunctionsGen.xml_add_msg_marked(nod_err, val2, "SUGGERIMENTI", "SUGGERIMENTI", "", false);

                this.show_report_WB(ref nod_err, true, ref this.RTB_verifica, "");
            }

        }


    }

}
