/*
 * Serializes one platform-frame wall into a single "parete_PF" element created from the given
 * XmlDocument. Scalar fields become attributes on that element. Each sub-object writes its own
 * node, which is passed through clFunctionsGen.func_xml_copia_nodo under a fixed name, or appended
 * as returned inside a container element. Large groups depend on tag == "std" or num_archivio_std
 * > 0, so the shape of the output differs between wall kinds. Writing also fills in missing Tacco0
 * parts on the loghouse object. The returned element is not inserted anywhere, so the caller must
 * append it.
 */
using System;
using System.Xml;

namespace ixraVel
{
    #region "PARETE_PF"

public partial class clParete_PlatformFrame
{
    #region "metodi pubblici"

    /// <summary>
    /// xDoc is only used to create and copy nodes and is never reassigned here. Numbers go through
    /// ToString() with the current culture, so whatever reads these attributes back must parse them
    /// with the same culture.
    /// </summary>
    public XmlNode xml_write(ref XmlDocument xDoc)
    {
        XmlNode xValue;
        XmlNode xNode;
        // k and appoggio_String are reused as loop index and string buffer by every array and list
        // join below, which is why each join first resets them.
        int k = 0;
        string appoggio_String = "";
        // The element is created by the document but has no parent until the caller attaches the
        // returned node.
        XmlElement xRoot = xDoc.CreateElement("parete_PF");
        xRoot.SetAttribute("numero", numero.ToString());
        xRoot.SetAttribute("num_archivio_std", num_archivio_std.ToString());
        xRoot.SetAttribute("descrizione", descrizione);
        xRoot.SetAttribute("nome", nome);
        xRoot.SetAttribute("piano", piano.ToString());
        xRoot.SetAttribute("piano_sismico", piano_sismico.ToString());
        xRoot.SetAttribute("piano_inferiore", piano_inferiore.ToString());
        xRoot.SetAttribute("allineamento", allineamento.ToString());
        xRoot.SetAttribute("_nome", _nome);
        xRoot.SetAttribute("tag", tag);
        xRoot.SetAttribute("tipo", tipo.ToString());
        xRoot.SetAttribute("posizione_H", posizione_H.ToString());

        xRoot.SetAttribute("extradata", extradata);



        // This call is unconditional, so trave_solaio must be non-null for every wall, or a
        // NullReferenceException ends the write. The same holds for montante, trave,
        // cordolo_solaio, filo_in and filo_fin below.
        xValue = trave_solaio.xml_write(ref xDoc);
        xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "trave_solaio", xValue);
        xRoot.AppendChild(xNode);

        xRoot.SetAttribute("b", b.ToString());
        xRoot.SetAttribute("h", h.ToString());
        xRoot.SetAttribute("dh_inf_extra", dh_inf_extra.ToString());
        // The ridge values are only present when num_archivio_std > 0. For example, with
        // num_archivio_std = 0 no colmo_x, colmo_h or colmo_timpano attribute exists, and a reader
        // has to fall back to defaults.
        if (num_archivio_std > 0)
        {
            xRoot.SetAttribute("colmo_x", colmo_x.ToString());
            xRoot.SetAttribute("colmo_h", colmo_h.ToString());
            xRoot.SetAttribute("colmo_timpano", colmo_timpano.ToString());
        }


        // Panel, sheathing and panel-timber data are written for the wall types (tag "std") and
        // the walls of a type, which hold their own copy; other walls leave these attributes and
        // the "legno_pannello" node out entirely.
        if (tag == "std" || num_archivio_std > 0)
        {
            xRoot.SetAttribute("montante_unico_b", montante_unico_b.ToString());
            // Several attribute names are abbreviations that differ from the field names (monlatb,
            // tr0h, tr0he, traintb, montsp_*). The reading side must use these exact strings, not
            // the field names.
            xRoot.SetAttribute("monlatb", montante_lat_b.ToString());
            xRoot.SetAttribute("tr0h", trave_0_h.ToString());
            xRoot.SetAttribute("tr0he", trave_0_h_elev.ToString());
            xRoot.SetAttribute("traintb", trave_intermedia_b.ToString());

            xRoot.SetAttribute("montsp_e", montante_spigolo_esiste.ToString());
            xRoot.SetAttribute("montsp_b", montante_spigolo_b.ToString());
            xRoot.SetAttribute("montsp_bt", montante_spigolo_b_travi.ToString());
            xRoot.SetAttribute("montsp_se", montante_spigolo_startend.ToString());


            xRoot.SetAttribute("s_pannello", s_pannello.ToString());
            xRoot.SetAttribute("pannello_doppio", pannello_doppio.ToString());
            xRoot.SetAttribute("b_max_pannello", b_max_pannello.ToString());
            xRoot.SetAttribute("h_max_pannello", h_max_pannello.ToString());
            // The attribute is named L_max_parete_new although the field is L_max_parete. Renaming
            // either side alone would break round-tripping.
            xRoot.SetAttribute("L_max_parete_new", L_max_parete.ToString());
            xRoot.SetAttribute("L_max_traverso", L_max_traverso.ToString());
            xRoot.SetAttribute("pannello_opt", pannello_opt.ToString());
            // Math.Round(x, 0) uses the default midpoint rule, which rounds to even. For example,
            // 12.5 is written as "12" and 13.5 as "14", so half-millimetre values do not all round
            // up.
            xRoot.SetAttribute("tavolato_45_h", Math.Round(tavolato_45_h, 0).ToString());
            xRoot.SetAttribute("tavolato_45_s", Math.Round(tavolato_45_s, 0).ToString());
            xRoot.SetAttribute("tavolato_45_classe", tavolato_45_classe);

            // legno_pannello is written only inside this branch. It must be non-null for std walls
            // and walls of a type, and it is ignored for the others.
            xValue = legno_pannello.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "legno_pannello", xValue);
            xRoot.AppendChild(xNode);
        }
        xRoot.SetAttribute("conn_rib_aggiuntive", conn_rib_aggiuntive.ToString());
        // The same conn_rib_opt value is written again further down under the short name "cro".
        // Both attributes carry identical text.
        xRoot.SetAttribute("conn_rib_opt", conn_rib_opt.ToString());


        xValue = montante.xml_write(ref xDoc);
        xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "montante", xValue);
        xRoot.AppendChild(xNode);

        xValue = trave.xml_write(ref xDoc);
        xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "trave", xValue);
        xRoot.AppendChild(xNode);

        xValue = cordolo_solaio.xml_write(ref xDoc);
        xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "cordolo_solaio", xValue);
        xRoot.AppendChild(xNode);

        // The elements are joined with a trailing separator. For example, Pin = {1.5, 2} gives
        // "1.5|2|", and an empty array gives "". Pin itself must be non-null because Length is
        // read.
        appoggio_String = "";
        k = 0;
        for (k = 0; k < Pin.Length; k++)
            appoggio_String = appoggio_String + Pin[k].ToString() + "|";
        xRoot.SetAttribute("Pin", appoggio_String);

        appoggio_String = "";
        k = 0;
        // Pfin uses the same trailing-"|" format as Pin, so a reader splitting on "|" gets one
        // empty last entry.
        for (k = 0; k < Pfin.Length; k++)
            appoggio_String = appoggio_String + Pfin[k].ToString() + "|";
        xRoot.SetAttribute("Pfin", appoggio_String);

        xValue = filo_in.xml_write(ref xDoc);
        xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "filo_in", xValue);
        xRoot.AppendChild(xNode);

        xValue = filo_fin.xml_write(ref xDoc);
        xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "filo_fin", xValue);
        xRoot.AppendChild(xNode);

        appoggio_String = "";
        k = 0;
        // scostamenti_fili, scostamenti_z_sup, scostamenti_z_inf and Trasla_2D all follow the same
        // trailing-"|" join.
        for (k = 0; k < scostamenti_fili.Length; k++)
            appoggio_String = appoggio_String + scostamenti_fili[k].ToString() + "|";
        xRoot.SetAttribute("scostamenti_fili", appoggio_String);



        appoggio_String = "";
        k = 0;
        for (k = 0; k < scostamenti_z_sup.Length; k++)
            appoggio_String = appoggio_String + scostamenti_z_sup[k].ToString() + "|";
        xRoot.SetAttribute("scostamenti_z_sup", appoggio_String);

        appoggio_String = "";
        k = 0;
        for (k = 0; k < scostamenti_z_inf.Length; k++)
            appoggio_String = appoggio_String + scostamenti_z_inf[k].ToString() + "|";
        xRoot.SetAttribute("scostamenti_z_inf", appoggio_String);

        appoggio_String = "";
        k = 0;
        for (k = 0; k < Trasla_2D.Length; k++)
            appoggio_String = appoggio_String + Trasla_2D[k].ToString() + "|";
        xRoot.SetAttribute("Trasla_2D", appoggio_String);


        xRoot.SetAttribute("verso", verso.ToString());
        // cTsMs goes through clFunctionsGen.Array_to_string with the "double" type key and "|"
        // separator, not through the manual loop used above.
        xRoot.SetAttribute("cTsMs", clFunctionsGen.Array_to_string(cTsMs, "double", "|"));
        //lista dei carichi

        xValue = xDoc.CreateElement("sovraccarichi");
        // The container is attached before it is filled. Each load's own xml_write result is
        // appended as returned, without a rename, so an empty carichi list yields an empty
        // "sovraccarichi" element.
        xRoot.AppendChild(xValue);

        foreach (var xVarSovr in carichi)
        {
            xValue.AppendChild(xVarSovr.xml_write(ref xDoc));
        }
        //lista dei solai

        xValue = xDoc.CreateElement("Solai");
        xRoot.AppendChild(xValue);

        foreach (var xVarSolai in Solai)
        {
            // Slab nodes are appended as produced by each element's xml_write, in the iteration
            // order of Solai.
            xValue.AppendChild(xVarSolai.xml_write(ref xDoc));
        }

        xRoot.SetAttribute("_gammaMu", _gammaMu.ToString());


        xRoot.SetAttribute("Norma", Norma.ToString());

        xRoot.SetAttribute("classe_servizio", classe_servizio.ToString());
        xRoot.SetAttribute("combinazione_tipo", combinazione_tipo.ToString());
        xRoot.SetAttribute("FC", FC.ToString());
        xRoot.SetAttribute("LC", LC.ToString());

        xRoot.SetAttribute("n_pannelli", n_pannelli.ToString());
        xRoot.SetAttribute("vincolo_testa", vincolo_testa.ToString());

        xRoot.SetAttribute("pannello_X0", pannello_X0.ToString());
        xRoot.SetAttribute("dissipativa", dissipativa.ToString());
        xRoot.SetAttribute("massa_sismica", massa_sismica.ToString());

        xRoot.SetAttribute("q0", q0.ToString());
        // The connectors, anchors and screws below are written for the wall types and the walls of
        // a type. Each of these members must be non-null then, apart from the two that are checked
        // for null.
        if (tag == "std" || num_archivio_std > 0)
        {
            // chiodo, both connectors, connettore_scorrimento, tirafondo, tirafondo_scorrimento,
            // piastra_tiedown, Blocco_HoldDown and both viti_dormiente_fondazione members are
            // dereferenced without a check inside this branch.
            xValue = chiodo.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "chiodo", xValue);
            xRoot.AppendChild(xNode);

            xValue = connettore_holdown.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_holdown", xValue);
            xRoot.AppendChild(xNode);
            xValue = connettore_tiedown.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_tiedown", xValue);
            xRoot.AppendChild(xNode);
            xValue = connettore_scorrimento.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_scorrimento", xValue);
            xRoot.AppendChild(xNode);
            // The connector counts are written with the "int" type key, unlike the double arrays
            // elsewhere.
            xRoot.SetAttribute("connettore_scorrimento_num", clFunctionsGen.Array_to_string(connettore_scorrimento_num, "int", "|"));
            xRoot.SetAttribute("connettore_scorrimento_num_min", clFunctionsGen.Array_to_string(connettore_scorrimento_num_min, "int", "|"));
            xRoot.SetAttribute("csp", connettore_scorrimento_passo.ToString());
            xValue = tirafondo.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "tirafondo", xValue);
            xRoot.AppendChild(xNode);
            xValue = tirafondo_scorrimento.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "tirafondo_scorrimento", xValue);
            xRoot.AppendChild(xNode);
            xValue = piastra_tiedown.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "piastra_tiedown", xValue);
            xRoot.AppendChild(xNode);
            xValue = Blocco_HoldDown.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "Blocco_HoldDown", xValue);
            xRoot.AppendChild(xNode);

            // angolare_PF_trave_montante is optional. When it is null, no
            // "angolare_PF_trave_montante" node is written, and the reader must treat its absence
            // as null.
            if (angolare_PF_trave_montante!=null)
            {
                xValue = angolare_PF_trave_montante.xml_write(ref xDoc);
                xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "angolare_PF_trave_montante", xValue);
                xRoot.AppendChild(xNode);
            }

            xValue = viti_dormiente_fondazione.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "viti_dormiente_fondazione", xValue);
            xRoot.AppendChild(xNode);

            xValue = viti_dormiente_fondazione_05.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "viti_dormiente_fondazione_05", xValue);
            xRoot.AppendChild(xNode);

            // connettore_cordolo_parete is optional in the same way. Absence of the node means
            // null.
            if (connettore_cordolo_parete!=null)
            {
                xValue = connettore_cordolo_parete.xml_write(ref xDoc);
                xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "connettore_cordolo_parete", xValue);
                xRoot.AppendChild(xNode);
            }
        }
        xRoot.SetAttribute("klat_montanti_esiste", klat_montanti_esiste.ToString());
        xRoot.SetAttribute("aperture_opt", aperture_opt.ToString());

        xValue = xDoc.CreateElement("Parametri");
        xRoot.AppendChild(xValue);

        foreach (var xVar in Parametri)
        {
            // Parameters are written in list order inside "Parametri". An empty list still
            // produces the empty container.
            xValue.AppendChild(xVar.xml_write(ref xDoc));
        }

        xValue = xDoc.CreateElement("Aperture");
        xRoot.AppendChild(xValue);

        foreach (var xVar in Aperture)
        {
            // Openings are appended one per Aperture entry, each as produced by its own xml_write.
            xValue.AppendChild(xVar.xml_write(ref xDoc));
        }
        xRoot.SetAttribute("passo_montanti", passo_montanti.ToString());
        // passo_montanti_interni is stored under the short name "pmi". Several later attributes
        // use similar abbreviations (optqaf, vsoo, vspo, vpfpfopt, vcacopt, nptdwn, stc, ribtc,
        // anges, ptn, xstn, xstvg).
        xRoot.SetAttribute("pmi", passo_montanti_interni.ToString());
        xRoot.SetAttribute("numero_montanti_x_pannello", numero_montanti_x_pannello.ToString());
        xRoot.SetAttribute("r_passo_chiod_vertic", r_passo_chiod_vertic.ToString());
        xRoot.SetAttribute("numero_montanti_portanti", numero_montanti_portanti.ToString());
        xRoot.SetAttribute("Klat", Klat.ToString());
        xRoot.SetAttribute("Vrk_parete", Vrk_parete.ToString());
        xRoot.SetAttribute("delta_X", delta_X.ToString());
        xRoot.SetAttribute("delta_Y", delta_Y.ToString());
        xRoot.SetAttribute("Xk", Xk.ToString());
        xRoot.SetAttribute("idurata_carico_min", idurata_carico_min.ToString());
        // The seismic shear arrays are joined by Array_to_string with the "double" key and "|"
        // separator.
        xRoot.SetAttribute("V_sism_parallelo", clFunctionsGen.Array_to_string(V_sism_parallelo, "double", "|"));

        xRoot.SetAttribute("V_sism_parallelo_tot", clFunctionsGen.Array_to_string(V_sism_parallelo_tot, "double", "|"));


        xRoot.SetAttribute("rbh_min", rbh_min.ToString());
        xRoot.SetAttribute("opt_calc_rig", opt_calc_rig.ToString());
        xRoot.SetAttribute("optqaf", opt_quota_aperture_fond.ToString());
        xRoot.SetAttribute("vsoo", verifica_sisma_ort_opt.ToString());
        xRoot.SetAttribute("vspo", verifica_sisma_parallelo_opt.ToString());
        xRoot.SetAttribute("vpfpfopt", verifica_pf_platform_opt.ToString());
        xRoot.SetAttribute("vcacopt", verifica_cordoli_architravi_cerchiature_opt.ToString());
        xRoot.SetAttribute("b_pannello_collab", b_pannello_collab.ToString());

        xRoot.SetAttribute("Nsd_agg_rib", Nsd_agg_rib.ToString());
        // piastra_tiedown.num_piastre is read outside the std branch, so piastra_tiedown must be
        // non-null for every wall, not only for wall types.
        xRoot.SetAttribute("nptdwn", piastra_tiedown.num_piastre.ToString());
        xRoot.SetAttribute("stc", scorrimento_tipo_conn.ToString());
        xRoot.SetAttribute("ribtc", ribaltamento_tipo_conn.ToString());
        // appoggio_tipo is joined with the "string" type key.
        xRoot.SetAttribute("appoggio_tipo", clFunctionsGen.Array_to_string(appoggio_tipo, "string", "|"));
        xRoot.SetAttribute("anges", angolare_esiste.ToString());
        xRoot.SetAttribute("ptn", piastra_taglio_numero.ToString());
        xRoot.SetAttribute("cro", conn_rib_opt.ToString());
        xRoot.SetAttribute("xstn", xlam_solaio_testa_numero.ToString());
        xRoot.SetAttribute("xstvg", xlam_solaio_testa_verifica_giunto.ToString());

        xValue = xDoc.CreateElement("Sollecitazioni");
        xRoot.AppendChild(xValue);

        // Each stress collection gets its own container, filled in list order. An empty collection
        // leaves the container present but empty.
        foreach (var xVar in Sollecitazioni)
        {
            xValue.AppendChild(xVar.xml_write(ref xDoc));
        }

        xValue = xDoc.CreateElement("Sollecitazioni_combinate");
        xRoot.AppendChild(xValue);

        foreach (var xVar in Sollecitazioni_combinate)
        {
            xValue.AppendChild(xVar.xml_write(ref xDoc));
        }

        xValue = xDoc.CreateElement("Sollecitazioni_combinate_espl");
        xRoot.AppendChild(xValue);

        foreach (var xVar in Sollecitazioni_combinate_espl)
        {
            xValue.AppendChild(xVar.xml_write(ref xDoc));
        }



        xValue = xDoc.CreateElement("Sollecitazioni_condizione");
        xRoot.AppendChild(xValue);

        foreach (var xVar in Sollecitazioni_condizione)
        {
            xValue.AppendChild(xVar.xml_write(ref xDoc));
        }

        xValue = xDoc.CreateElement("Sollecitazioni_combinate_SLD");
        xRoot.AppendChild(xValue);

        xValue = xDoc.CreateElement("Sollecitazioni_SLD");
        xRoot.AppendChild(xValue);


        appoggio_String = "";
        // The wind coefficients are joined without a trailing separator, unlike Pin. For example,
        // {0.8, -0.5} gives "0.8|-0.5". Each item is turned into text by string concatenation, and
        // an empty list gives "".
        for (k = 0; k < vento_cp_diretto.Count; k++)
        {
            appoggio_String += vento_cp_diretto[k];
            if (k < vento_cp_diretto.Count - 1) appoggio_String += "|";
        }
        xRoot.SetAttribute("vento_cp_diretto", appoggio_String);

        appoggio_String = "";
        for (k = 0; k < vento_cp_copertura_falda_in.Count; k++)
        {
            appoggio_String += vento_cp_copertura_falda_in[k];
            if (k < vento_cp_copertura_falda_in.Count - 1) appoggio_String += "|";
        }
        xRoot.SetAttribute("vento_cp_copertura_falda_in", appoggio_String);

        appoggio_String = "";
        for (k = 0; k < vento_cp_copertura_falda_fin.Count; k++)
        {
            appoggio_String += vento_cp_copertura_falda_fin[k];
            if (k < vento_cp_copertura_falda_fin.Count - 1) appoggio_String += "|";
        }
        xRoot.SetAttribute("vento_cp_copertura_falda_fin", appoggio_String);






        // Log-house data is written only when loghouse exists and num_archivio_std >= 0, which,
        // unlike the > 0 checks above, also includes zero.
        if (loghouse != null && num_archivio_std >= 0)
        {
            xValue = loghouse.xml_write(ref xDoc);
            // The loghouse node is appended as returned, not copied under a new name. When its
            // xml_write returns null, both that node and the whole Tacco0 block are skipped.
            if (xValue != null)
            {
                xRoot.AppendChild(xValue);


                XmlElement xTacco0 = xDoc.CreateElement("Tacco0");
                xRoot.AppendChild(xTacco0);
                // Missing Tacco0 parts are created on the loghouse object itself, so saving
                // changes the model. After any write, these three members are non-null and later
                // writes take their values from them.
                if (loghouse.Tacco0_angolare == null) loghouse.Tacco0_angolare = new clPiastra();
                if (loghouse.Tacco0_connettore == null) loghouse.Tacco0_connettore = new clConnettore();
                if (loghouse.Tacco0_montante_legno == null) loghouse.Tacco0_montante_legno = new clTrave();
                // "opt" repeats Tacco0_angolare.esiste, which is also written as "esiste" on the
                // nested "ang" element.
                xTacco0.SetAttribute("opt", loghouse.Tacco0_angolare.esiste.ToString());


                xTacco0.SetAttribute("log_sporgenti_L", loghouse.log_sporgenti_L.ToString());
                xTacco0.SetAttribute("log_sporgenti_dL", loghouse.log_sporgenti_dL.ToString());

                XmlElement xAng = xDoc.CreateElement("ang");
                xTacco0.AppendChild(xAng);
                xAng.SetAttribute("b", loghouse.Tacco0_angolare.b.ToString());
                xAng.SetAttribute("h", loghouse.Tacco0_angolare.h.ToString());
                xAng.SetAttribute("s", loghouse.Tacco0_angolare.s.ToString());
                xAng.SetAttribute("classe", loghouse.Tacco0_angolare.acciaio.classe.ToString());
                xAng.SetAttribute("esiste", loghouse.Tacco0_angolare.esiste.ToString());


                XmlElement xMont = xDoc.CreateElement("mont");
                xTacco0.AppendChild(xMont);
                xMont.SetAttribute("b", loghouse.Tacco0_montante_legno.b.ToString());
                xMont.SetAttribute("h", loghouse.Tacco0_montante_legno.h.ToString());
                xMont.SetAttribute("classe", loghouse.Tacco0_montante_legno.legno.classe.ToString());

                xNode = loghouse.Tacco0_connettore.xml_write(ref xDoc);
                // The connector node goes inside Tacco0 under the name "Tacco0_connettore", not on
                // the wall's root element.
                xTacco0.AppendChild(clFunctionsGen.func_xml_copia_nodo(xDoc, "Tacco0_connettore", xNode));
            }




        }

        if (tag == "std" || num_archivio_std > 0)
        {
            // trave_banchina is written only for wall types and walls of a type, and must be
            // non-null in that case.
            xValue = trave_banchina.xml_write(ref xDoc);
            xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "trave_banchina", xValue);
            xRoot.AppendChild(xNode);

            xValue = xDoc.CreateElement("travi_banchina_extra");
            xRoot.AppendChild(xValue);

            // Extra sill beams are written inline field by field rather than through their own
            // xml_write. Each needs a non-null legno, because its classe is read.
            foreach (var trave_be in travi_banchina_extra)
            {
                // This nested "trave" element lives inside "travi_banchina_extra", so it does not
                // collide with the root-level "trave" node written earlier.
                XmlElement xTrave = xDoc.CreateElement("trave");
                xValue.AppendChild(xTrave);
                xTrave.SetAttribute("num", trave_be.numero.ToString());
                xTrave.SetAttribute("b", trave_be.b.ToString());
                xTrave.SetAttribute("h", trave_be.h.ToString());
                xTrave.SetAttribute("esiste", trave_be.esiste.ToString());
                xTrave.SetAttribute("classeL", trave_be.legno.classe.ToString());
                // The offsets go through Array_to_string with the "db" type key.
                xTrave.SetAttribute("sf", clFunctionsGen.Array_to_string(trave_be.scostamenti_fili, "db", "|"));



            }

            // The PARAMETRI copy is written only for the wall types and the walls of a type, even
            // when xParametri is set on another kind of wall.
            if (xParametri != null)
            {
                xNode = clFunctionsGen.func_xml_copia_nodo(xDoc, "PARAMETRI", xParametri);
                xRoot.AppendChild(xNode);
            }
        }




        // XLam fills the element it is handed instead of returning a node. The empty "XLam"
        // element is attached first, then populated in place.
        if (XLam != null)
        {
            xValue = xDoc.CreateElement("XLam");
            xRoot.AppendChild(xValue);
            XLam.xml_write(xValue);

        }

        // A stored extra-data node is copied in as "EXTRA_DATA" as the last child, after every
        // other part.
        if (xExtraData != null)
            xRoot.AppendChild(clFunctionsGen.func_xml_copia_nodo(xDoc, "EXTRA_DATA", xExtraData));
        // The complete element is returned unattached, and the caller decides where it goes in
        // xDoc.
        return xRoot;
    }

    #endregion
}

#endregion

}
