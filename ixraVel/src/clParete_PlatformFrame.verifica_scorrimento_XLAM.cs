/*
 * Checks sliding (scorrimento) resistance of an XLam wall and splits combined actions among its
 * piers. The sliding check reads connector resistances and per-segment counts from the CONNESSIONI
 * XML node, then compares resistance with shear for every combination and segment. Results go to
 * the scorrimento node under xVerifiche, to ListVer_scorrimento and ListVer_scorrimento_dorm, and
 * to the status fields. The status fields only ever move down, towards the worst ratio. The pier
 * method returns per-pier copies of each combination, either rescaled directly or distributed
 * through per-segment ratio matrices.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using System.Windows.Forms;

namespace ixraVel
{
public partial class clParete_PlatformFrame
{
    /// <summary>
    /// Connector resistances are resolved first: bracket, then plate, then dedicated connector,
    /// then anchor, then sleeper bracket, then the alustart option. Each later source overwrites
    /// the values of the earlier ones. After that, the foundation check and then the
    /// sleeper-to-foundation check run over every combination. csic_min and the segment and
    /// combination where it occurs are shared across both loops.
    /// </summary>
    public void verifica_scorrimento_XLAM(ref clParCalcolo ParamCalcolo)
    {
     int is_ok_comb, is_ok;
     double Vsd, Vrd, kmod_comb, gamma, kmod_gamma, csic, csic_min;
     csic_min=999;
     // The three statuses start at 999 because they are later lowered with Math.Min against ratios
     // that are capped at 999. A wall that returns at the next line therefore keeps the neutral
     // value.
     status_verifica_scorrimento=999;
     status_verifica_scorrimento_dormfond=999;
     status_verifica_scorrimento_fond=999;
     if(num_archivio_std==-2)return;
     int itratto_min, icomb_min, i_a;
     XmlNode xcomb, xtratto;
     string sappo;
     double resist_ca_min, Vr_myphi_wood, Vr_myphi_connscorr;
     // Dividing by 1000 brings these resistances to the same scale as Vrd, which is also divided
     // by 1000 before it is written under the kN unit attribute.
     Vr_myphi_wood=loghouse.Vrd_scorrim_anc_1/1000;
     Vrk_scorrimento=loghouse.Vrk_scorrim_1/1000;
     resist_ca_min=Math.Min(Vrk_scorrimento, Vr_myphi_wood);
     Vr_myphi_connscorr=loghouse.connettore_bot_top.FvRk/1000;
     double Vr_myphi_dorm_fond;
     Vr_myphi_dorm_fond=viti_dormiente_fondazione.FvRk/1000;
//
//
     XmlNode xextra, xparw_connector;
     xextra=xmlNode_get_type("xml_data");
     // When either XML source is missing, all three statuses are set to 0, so the wall reads as
     // failed. The method returns before status_verifica_gen is updated.
     if(xextra==null)
     {
      xml_add_msg_marked("Impossibile leggere i dati di verifica XLam","verifica","Verifiche scorrimento","verifica",true);
  status_verifica_scorrimento=0;
  status_verifica_scorrimento_dormfond=0;
  status_verifica_scorrimento_fond=0;
      return;
     }
     xparw_connector=xmlNode_get_type("connessioni");
     if(xparw_connector==null)
     {
      xml_add_msg_marked("Impossibile leggere i dati di verifica XLam (connessioni)","verifica","Verifiche scorrimento","verifica",true);
  status_verifica_scorrimento=0;
  status_verifica_scorrimento_dormfond=0;
  status_verifica_scorrimento_fond=0;
      return;
     }
     double vrk_scorr_ang=0;
     double vrk_scorr_tir=0;
     // One entry per XLam segment; each entry is that segment's connector count. A segment with no
     // num_anc keeps 0, which gives a zero resistance for that segment.
     double[] xangolare_scorr=new double[XLam.ListTratti.Count];
     double vrk_scorr_tir_wood=0;
     double vrk_scorr_tir_ca=0;
     double[] xtirafond_scorr=new double[XLam.ListTratti.Count];
     int is_tiraf_piano_in_legno=0;
     XmlNode xangolare_scorrimento=xparw_connector.SelectSingleNode("angolare_scorrimento");
     int angolare_disposizione=0;
     // Bracket data is read only when the alustart option is 0; with option 1 the block near the
     // end supplies the values instead.
     if(xangolare_scorrimento!=null && XLam.connscorr_alustart.opt==0)
     {
      if(xangolare_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_ang_1")!=null)
    {
         vrk_scorr_ang=clFunctionsGen.func_converti_string_to_db(xangolare_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_ang_1").Value);
    }
      if(xangolare_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_tiraf_1")!=null)
    {
         vrk_scorr_tir=clFunctionsGen.func_converti_string_to_db(xangolare_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_tiraf_1").Value);
    }
      if(xangolare_scorrimento.Attributes.GetNamedItem("angolare_disposizione")!=null)
    {
         angolare_disposizione=clFunctionsGen.func_converti_string_to_int(xangolare_scorrimento.Attributes.GetNamedItem("angolare_disposizione").Value);
    }
     // angolare_disposizione acts as a multiplier of one plus its value. For example, Vrk 5000
     // with disposizione 1 gives 10000; with 0 the value is left unchanged.
     vrk_scorr_ang=(1+angolare_disposizione)*vrk_scorr_ang;
     vrk_scorr_tir=(1+angolare_disposizione)*vrk_scorr_tir;
  
      // is_tiraf_piano_in_legno=1 makes the anchor resistance a second limit on Vrd in both
      // checks. The value 2 changes the sleeper check instead.
      if(posizione_H==0  )//parete inferiore di un doppio piano  es: piano intermedio
      {
      if( appoggio_tipo[0]=="0" || appoggio_tipo[0]=="1")// in testa  "non appoggiata" o "appoggiata mediante dormiente"
         {
            is_tiraf_piano_in_legno=1;//tirafondo nel piano in legno
         }
      }
      else if(posizione_H==1 && appoggio_tipo[0]=="1")//ultimo piano:parete connessa al solaio in c.a. e dormiente
      {
            is_tiraf_piano_in_legno=1;//tirafondo nel piano in legno
      }
  //dati delle squadrette
  i_a=0;
  // The n-th tratto node feeds segment n. Extra nodes are dropped by the break, and missing counts
  // stay 0.
  foreach (XmlNode xtr in xangolare_scorrimento.SelectNodes("tratto"))
  {
   if(i_a>=XLam.ListTratti.Count) break;
   if(xtr.Attributes.GetNamedItem("num_anc")!=null)
    {
      sappo=xtr.Attributes.GetNamedItem("num_anc").Value;
      xangolare_scorr[i_a]=clFunctionsGen.func_converti_string_to_db( sappo );
    }
   i_a++;
   }  //foreach
  }
//
  XmlNode xpiastra_scorrimento=xparw_connector.SelectSingleNode("piastra_scorrimento");
  // The plate block runs after the bracket block, so when both nodes exist the plate values win.
  // The multiplier is reset so that the bracket's disposizione is not applied twice.
  if(xpiastra_scorrimento!=null)
  {
    angolare_disposizione=0;
    if(xpiastra_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_ang_1")!=null)
    {
         vrk_scorr_ang=clFunctionsGen.func_converti_string_to_db(xpiastra_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_ang_1").Value);
    }
      if(xpiastra_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_tiraf_1")!=null)
    {
         vrk_scorr_tir=clFunctionsGen.func_converti_string_to_db(xpiastra_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_tiraf_1").Value);
    }
      if(xpiastra_scorrimento.Attributes.GetNamedItem("angolare_disposizione")!=null)
    {
         angolare_disposizione=clFunctionsGen.func_converti_string_to_int(xpiastra_scorrimento.Attributes.GetNamedItem("angolare_disposizione").Value);
    }
     vrk_scorr_ang=(1+angolare_disposizione)*vrk_scorr_ang;
     vrk_scorr_tir=(1+angolare_disposizione)*vrk_scorr_tir;
  
      if(posizione_H==0  )//parete inferiore di un doppio piano  es: piano intermedio
      {
      if( appoggio_tipo[0]=="0" || appoggio_tipo[0]=="1")// in testa  "non appoggiata" o "appoggiata mediante dormiente"
         {
            is_tiraf_piano_in_legno=1;//tirafondo nel piano in legno
         }
      }
      else if(posizione_H==1 && appoggio_tipo[0]=="1")//ultimo piano:parete connessa al solaio in c.a. e dormiente
      {
            is_tiraf_piano_in_legno=1;//tirafondo nel piano in legno
      }
        // legno_ca overrides the position-based flag. In the shown code this is the only way the
        // flag can become 2.
        if(xpiastra_scorrimento.Attributes.GetNamedItem("legno_ca")!=null)
        {
         is_tiraf_piano_in_legno=clFunctionsGen.func_converti_string_to_int(xpiastra_scorrimento.Attributes.GetNamedItem("legno_ca").Value);
        }
  //dati delle squadrette
  i_a=0;
  foreach (XmlNode xtr in xpiastra_scorrimento.SelectNodes("tratto"))
  {
   if(i_a>=XLam.ListTratti.Count) break;
   if(xtr.Attributes.GetNamedItem("num_anc")!=null)
    {
      sappo=xtr.Attributes.GetNamedItem("num_anc").Value;
      xangolare_scorr[i_a]=clFunctionsGen.func_converti_string_to_db( sappo );
    }
   i_a++;
   }  //foreach
  }
  // A dedicated shear connector, where CONNESSIONI holds no bracket or plate of the wall, takes
  // its per-segment counts from connettore_scorrimento_num.
  if(connettore_scorrimento.esiste==1 && xangolare_scorrimento==null && xpiastra_scorrimento==null)
  {
   // The per-segment counts come from connettore_scorrimento_num. Only the shorter of the two
   // arrays is copied, so an unmatched segment keeps 0.
   vrk_scorr_ang=viti_dormiente_fondazione.FvRk;
   vrk_scorr_ang=connettore_scorrimento.FvRk*(1+connettore_scorrimento.vite_disposizione_X);
   for(i_a=0;i_a<Math.Min(xangolare_scorr.Length,connettore_scorrimento_num.Length);i_a++)
   {
    xangolare_scorr[i_a]=connettore_scorrimento_num[i_a];
   }
  }
  XmlNode xtiraf_scorrimento=xparw_connector.SelectSingleNode("tirafondo_scorrimento");
  // Anchor resistances are read only when the node exists and tirafondo_scorrimento.esiste is 1.
  if(xtiraf_scorrimento!=null && tirafondo_scorrimento.esiste==1)
  {
      if(xtiraf_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_wood_1")!=null)
    {
         vrk_scorr_tir_wood=clFunctionsGen.func_converti_string_to_db(xtiraf_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_wood_1").Value);
    }
      if(xtiraf_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_ca_1")!=null)
    {
         vrk_scorr_tir_ca=clFunctionsGen.func_converti_string_to_db(xtiraf_scorrimento.Attributes.GetNamedItem("Vrk_scorrim_ca_1").Value);
    }
   // With flag 2 the wood resistance of the anchor comes from tirafondo_scorrimento.fdv rather
   // than from the XML attribute.
   if(is_tiraf_piano_in_legno==2)
   {
      vrk_scorr_tir_wood=tirafondo_scorrimento.fdv;
   }
  //dati per tirafondo variabile
  i_a=0;
  foreach (XmlNode xtr in xtiraf_scorrimento.SelectNodes("tratto"))
  {
   if(i_a>=XLam.ListTratti.Count) break;
   if(xtr.Attributes.GetNamedItem("num_anc")!=null)
    {
      sappo=xtr.Attributes.GetNamedItem("num_anc").Value;
      xtirafond_scorr[i_a]=clFunctionsGen.func_converti_string_to_db( sappo );
    }
   i_a++;
   }  //foreach
  }
  // This block runs after the anchor block. Its resistances and any per-segment counts it finds
  // replace the anchor values in vrk_scorr_tir_wood, vrk_scorr_tir_ca and xtirafond_scorr.
  XmlNode xangolare_scorrimento_dormiente=xparw_connector.SelectSingleNode("angolare_scorrimento_dormiente");
  angolare_disposizione=0;
  if(xangolare_scorrimento_dormiente!=null)
  {
      if(xangolare_scorrimento_dormiente.Attributes.GetNamedItem("Vrk_scorrim_ang_1")!=null)
    {
         vrk_scorr_tir_wood=clFunctionsGen.func_converti_string_to_db(xangolare_scorrimento_dormiente.Attributes.GetNamedItem("Vrk_scorrim_ang_1").Value);
    }
      if(xangolare_scorrimento_dormiente.Attributes.GetNamedItem("Vrk_scorrim_tiraf_1")!=null)
    {
         vrk_scorr_tir_ca=clFunctionsGen.func_converti_string_to_db(xangolare_scorrimento_dormiente.Attributes.GetNamedItem("Vrk_scorrim_tiraf_1").Value);
    }
      if(xangolare_scorrimento_dormiente.Attributes.GetNamedItem("angolare_disposizione")!=null)
    {
         angolare_disposizione=clFunctionsGen.func_converti_string_to_int(xangolare_scorrimento_dormiente.Attributes.GetNamedItem("angolare_disposizione").Value);
    }
     vrk_scorr_tir_wood=(1+angolare_disposizione)*vrk_scorr_tir_wood;
     vrk_scorr_tir_ca=(1+angolare_disposizione)*vrk_scorr_tir_ca;

  //dati delle squadrette
  i_a=0;
  foreach (XmlNode xtr in xangolare_scorrimento_dormiente.SelectNodes("tratto"))
  {
   if(i_a>=XLam.ListTratti.Count) break;
   if(xtr.Attributes.GetNamedItem("num_anc")!=null)
    {
      sappo=xtr.Attributes.GetNamedItem("num_anc").Value;
      xtirafond_scorr[i_a]=clFunctionsGen.func_converti_string_to_db( sappo );
    }
   i_a++;
   }  //foreach
  }//if(xangolare_scorrimento_dormiente!=null)
  // This option overrides everything read before; the per-segment multiplier becomes the segment
  // length divided by 1000.
  if(XLam.connscorr_alustart.opt==1)
  {
   vrk_scorr_ang=XLam.connscorr_alustart.Vrk_1;
   vrk_scorr_tir=XLam.connscorr_alustart.Vrk_1_anc;
   // Example: a segment from 200 to 1450 gives a multiplier of |1450-200|/1000 = 1.25.
   for(i_a=0; i_a<XLam.ListTratti.Count; i_a++)
   {
    xangolare_scorr[i_a]=Math.Abs(XLam.ListTratti[i_a][1]-XLam.ListTratti[i_a][0])/1000;
   }
  }
//
  XmlNode xver=xVerifiche.SelectSingleNode("scorrimento");
  // The cl_serv, norma and UM attributes are written only when the node is first created. An
  // existing node keeps the attributes it already has.
  if(xver==null)
  {
    xver=xVerifiche.OwnerDocument.CreateElement("scorrimento");
    xVerifiche.AppendChild(xver);
    ((XmlElement)xver).SetAttribute("cl_serv",classe_servizio.ToString());
    ((XmlElement)xver).SetAttribute("norma",NOrme[Norma]);
    ((XmlElement)xver).SetAttribute("UM","kN");
  }
  // Setting InnerText to empty removes all child combinazione nodes, so the results of an earlier
  // run do not survive. The attributes of the node itself are kept.
  xver.InnerText="";
  is_ok=1;
///
  double Vrd_ang, Vrd_tir, Vrd_ang_dorm, Vrd_tir_dorm;
  double[,] ArrVer;
  int ntratti, ncomb;
  try
  {
   ntratti=XLam.ListTratti.Count;
   is_ok=1;
   itratto_min=-1;
   icomb_min=-1;
   ListVer_scorrimento=new List<double[,]>();
   ListVer_scorrimento_dorm=new List<double[,]>();
   // Column layout of each result matrix: 0 ratio, 1 Vrd, 2 Vsd, 4 combination number, 5 kmod, 6
   // gamma, 7 bracket resistance, 8 anchor resistance, 9 connector multiplier.
   ArrVer=new double[ntratti,10];
   // Slot 0 of each list holds the per-segment envelope, meaning the row with the lowest ratio.
   // The matrices that follow are one per combination, in iteration order.
   ListVer_scorrimento.Add(new double[ntratti,10]);
   ListVer_scorrimento_dorm.Add(new double[ntratti,10]);
   // Slot 0 starts at -1 so callers can tell that no combination has been processed yet.
   // A wall without XLam segments has no slot 0 and nothing to check.
   if(ntratti>0)
   {
   ListVer_scorrimento[0][0,0]=-1;
   ListVer_scorrimento_dorm[0][0,0]=-1;
   }
   // An overstrength of zero or less is replaced by 1.3. In the shown code it scales the shear
   // only in the foundation check.
   if(sovrares_scorr_min<=0) sovrares_scorr_min=1.3;
   int salta_verifica_fond=0;
   ncomb=0;
   //verifica scorrimento in fondazione
   if(salta_verifica_fond==0)
   {
    ncomb=0;
    foreach(clSollecitazione soll in Sollecitazioni_combinate)
    {
     is_ok_comb=1;
     ncomb++;
     // The seismic partial factor gM_sism_2018 replaces the normative gamma when it is positive
     // and the combination tipo is above 0.
     gamma=clFunctionsGen.gammaM(Norma, "", colonna2018, soll.tipo, gM_sism_2018, 1);
     if(gM_sism_2018>0 && soll.tipo>0)
     {
      gamma=gM_sism_2018;
     }
     kmod_comb=kmod(0, classe_servizio, soll.idurata_carico_min);
     xcomb=xver.SelectSingleNode("combinazione[@numero='"+soll.numero.ToString()+"']");
     kmod_gamma=kmod_comb/gamma;
     // A zero kmod/gamma only raises a warning. The loop continues and the bracket resistance
     // becomes 0.
     if(kmod_gamma==0)
     {
      MessageBox.Show("Attenzione: coeff. kmod = 0 (parete "+numero.ToString()+" - combinazione "+soll.numero.ToString()+")");
     }
     if(xcomb==null)
     {
      xcomb=xVerifiche.OwnerDocument.CreateElement("combinazione");
      xver.AppendChild(xcomb);
      ((XmlElement)xcomb).SetAttribute("numero",soll.numero.ToString());
      ((XmlElement)xcomb).SetAttribute("tag",soll.tag.ToString());
      ((XmlElement)xcomb).SetAttribute("idurata_carico_min",soll.idurata_carico_min.ToString());
      ((XmlElement)xcomb).SetAttribute("tipo",soll.tipo.ToString());
     }
     ArrVer=new double[ntratti,10];
     ListVer_scorrimento.Add(ArrVer);
     for(i_a=0; i_a<ntratti; i_a++)
     {
      // Example: a segment shear V of 6 with overstrength 1.3 gives Vsd = 7.8.
      Vsd=sovrares_scorr_min*soll.V[i_a];
      Vrd_tir=0;
      xtratto=xcomb.SelectSingleNode("tratto[@numero='"+i_a.ToString()+"']");
      if(xtratto==null)
      {
       xtratto=xVerifiche.OwnerDocument.CreateElement("tratto");
       xcomb.AppendChild(xtratto);
       ((XmlElement)xtratto).SetAttribute("numero",i_a.ToString());
      }
      // kmod/gamma reduces only the bracket term; the anchor term is not reduced. Example:
      // 5000×4×(0.9/1.5) = 12000 against 2500×4 = 10000 gives Vrd = 10000/1000 = 10. With Vsd 7.8
      // the ratio is 1.282.
      Vrd_ang=vrk_scorr_ang*xangolare_scorr[i_a]*kmod_gamma;
      if(is_tiraf_piano_in_legno==1)
      {
       Vrd_tir=vrk_scorr_tir*xangolare_scorr[i_a];
      }
      Vrd=Vrd_ang;
      if(is_tiraf_piano_in_legno==1)
      {
       Vrd=Math.Min(Vrd,Vrd_tir);
      }
      Vrd/=1000;
      ((XmlElement)xtratto).SetAttribute("Vrd",Math.Round(Vrd,3).ToString());
      ((XmlElement)xtratto).SetAttribute("Vsd",Math.Round(Vsd,3).ToString());
      // Zero shear would give infinity, or NaN if Vrd is also 0. The next line forces 999 so that
      // the envelope and the statuses stay finite.
      csic=Math.Min(999,Vrd/Math.Abs(Vsd));
      if(Vsd==0) csic=999;
      ArrVer[i_a,0]=csic;
      ArrVer[i_a,1]=Math.Round(Vrd,3);
      ArrVer[i_a,2]=Math.Round(Vsd,3);
      ArrVer[i_a,4]=soll.numero;
      ArrVer[i_a,5]=kmod_comb;
      ArrVer[i_a,6]=gamma;
      ArrVer[i_a,7]=Vrd_ang;
      ArrVer[i_a,8]=Vrd_tir;
      ArrVer[i_a,9]=xangolare_scorr[i_a];
      // The first combination replaces the -1 marker in slot 0. The sleeper envelope ratio is set
      // to 999 so that it reads as passing when the sleeper loop does not run.
      if(ncomb==1)
      {
       for(int j=0; j<10; j++) ListVer_scorrimento[0][i_a,j]=ArrVer[i_a,j];
       ListVer_scorrimento_dorm[0][i_a,0]=999;
      }
      else if(csic<ListVer_scorrimento[0][i_a,0])
      {
       for(int j=0; j<10; j++) ListVer_scorrimento[0][i_a,j]=ArrVer[i_a,j];
      }
      // status_verifica_scorrimento_fond ends as the lowest foundation ratio over all segments and
      // combinations.
      status_verifica_scorrimento_fond=Math.Min(status_verifica_scorrimento_fond,csic);
      ((XmlElement)xtratto).SetAttribute("csic",Math.Round(csic,3).ToString());
      if(csic<1)
      {
       ((XmlElement)xtratto).SetAttribute("status","ko");
       is_ok_comb=0;
       is_ok=0;
      }
      else
      {
       ((XmlElement)xtratto).SetAttribute("status","ok");
      }
      // csic_min is shared with the sleeper loop. icomb_min stores the combination's numero, not
      // its position in the list.
      if(csic<csic_min)
      {
       csic_min=csic;
       itratto_min=i_a;
       icomb_min=soll.numero;
      }
     }//for tratti
     if(is_ok_comb==1) ((XmlElement)xcomb).SetAttribute("status","ok");
     else ((XmlElement)xcomb).SetAttribute("status","ko");
    }//foreach combinazioni
   }
   //verifica scorrimento dormiente-fondazione
   Vrd_ang_dorm=0;
   Vrd_tir_dorm=0;
   // The sleeper-to-foundation check runs only when trave_banchina exists. Its shear is taken
   // without the overstrength factor.
   if(trave_banchina.esiste==1)
   {
    ncomb=0;
    foreach(clSollecitazione soll in Sollecitazioni_combinate)
    {
     is_ok_comb=1;
     ncomb++;
     gamma=clFunctionsGen.gammaM(Norma, "", colonna2018, soll.tipo, gM_sism_2018, 1);
     if(gM_sism_2018>0 && soll.tipo>0)
     {
      gamma=gM_sism_2018;
     }
     kmod_comb=kmod(0, classe_servizio, soll.idurata_carico_min);
     // After the foundation loop this lookup finds the nodes that loop created. The Vrd, Vsd, csic
     // and status written below therefore replace the foundation values on the same tratto
     // elements.
     xcomb=xver.SelectSingleNode("combinazione[@numero='"+soll.numero.ToString()+"']");
     kmod_gamma=kmod_comb/gamma;
     // With flag 2 the wood resistance is used without reduction. Columns 5 and 6 still record the
     // original kmod and gamma.
     if(is_tiraf_piano_in_legno==2)
     {
      kmod_gamma=1;
     }
     if(kmod_gamma==0)
     {
      MessageBox.Show("Attenzione: coeff. kmod = 0 (parete "+numero.ToString()+" - combinazione "+soll.numero.ToString()+")");
     }
     if(xcomb==null)
     {
      xcomb=xVerifiche.OwnerDocument.CreateElement("combinazione");
      xver.AppendChild(xcomb);
      ((XmlElement)xcomb).SetAttribute("numero",soll.numero.ToString());
      ((XmlElement)xcomb).SetAttribute("tag",soll.tag.ToString());
      ((XmlElement)xcomb).SetAttribute("idurata_carico_min",soll.idurata_carico_min.ToString());
      ((XmlElement)xcomb).SetAttribute("tipo",soll.tipo.ToString());
     }
     ArrVer=new double[ntratti,10];
     ListVer_scorrimento_dorm.Add(ArrVer);
     for(i_a=0; i_a<ntratti; i_a++)
     {
      Vsd=soll.V[i_a];
      Vrd_tir_dorm=0;
      xtratto=xcomb.SelectSingleNode("tratto[@numero='"+i_a.ToString()+"']");
      if(xtratto==null)
      {
       xtratto=xVerifiche.OwnerDocument.CreateElement("tratto");
       xcomb.AppendChild(xtratto);
       ((XmlElement)xtratto).SetAttribute("numero",i_a.ToString());
      }
      Vrd_ang_dorm=vrk_scorr_tir_wood*xtirafond_scorr[i_a]*kmod_gamma;
      Vrd=Vrd_ang_dorm;
      // With flag 1 the concrete-side anchor resistance caps Vrd, as in the foundation check.
      if(is_tiraf_piano_in_legno==1)
      {
       Vrd_tir_dorm=vrk_scorr_tir_ca*xtirafond_scorr[i_a];
       Vrd=Math.Min(Vrd,Vrd_tir_dorm);
      }
      Vrd/=1000;
      ((XmlElement)xtratto).SetAttribute("Vrd",Math.Round(Vrd,3).ToString());
      ((XmlElement)xtratto).SetAttribute("Vsd",Math.Round(Vsd,3).ToString());
      csic=Math.Min(999,Vrd/Math.Abs(Vsd));
      if(Vsd==0) csic=999;
      ArrVer[i_a,0]=csic;
      ArrVer[i_a,1]=Math.Round(Vrd,3);
      ArrVer[i_a,2]=Math.Round(Vsd,3);
      ArrVer[i_a,4]=soll.numero;
      ArrVer[i_a,5]=kmod_comb;
      ArrVer[i_a,6]=gamma;
      ArrVer[i_a,7]=Vrd_ang_dorm;
      ArrVer[i_a,8]=Vrd_tir_dorm;
      ArrVer[i_a,9]=xtirafond_scorr[i_a];
      if(ncomb==1)
      {
       for(int j=0; j<10; j++) ListVer_scorrimento_dorm[0][i_a,j]=ArrVer[i_a,j];
      }
      else if(csic<ListVer_scorrimento_dorm[0][i_a,0])
      {
       for(int j=0; j<10; j++) ListVer_scorrimento_dorm[0][i_a,j]=ArrVer[i_a,j];
      }
      status_verifica_scorrimento_dormfond=Math.Min(status_verifica_scorrimento_dormfond,csic);
      ((XmlElement)xtratto).SetAttribute("csic",Math.Round(csic,3).ToString());
      if(csic<1)
      {
       ((XmlElement)xtratto).SetAttribute("status","ko");
       is_ok_comb=0;
       is_ok=0;
      }
      else
      {
       ((XmlElement)xtratto).SetAttribute("status","ok");
      }
      if(csic<csic_min)
      {
       csic_min=csic;
       itratto_min=i_a;
       icomb_min=soll.numero;
      }
     }//for tratti
     if(is_ok_comb==1) ((XmlElement)xcomb).SetAttribute("status","ok");
     else ((XmlElement)xcomb).SetAttribute("status","ko");
    }//foreach combinazioni
   }
     // The wall status is ko if any segment of any combination, in either check, has a ratio below
     // 1.
     if(is_ok==1) ((XmlElement)xver).SetAttribute("status","ok");
     else ((XmlElement)xver).SetAttribute("status","ko");
     ((XmlElement)xver).SetAttribute("ncomb_min",icomb_min.ToString());
     ((XmlElement)xver).SetAttribute("ntratto_min",itratto_min.ToString());
     }  catch(Exception ex)
     {
      // Any exception sets csic_min to 0. This drives status_verifica_scorrimento, and through it
      // status_verifica_gen, to 0.
      xml_add_msg_marked("Errore nella verifica a scorrimento XLam: "+ex.Message,"verifica","Verifiche scorrimento","verifica",true);
      csic_min=0;
      ((XmlElement)xver).SetAttribute("status","ko");
     }
     status_verifica_scorrimento =csic_min;
     // status_verifica_gen is only ever lowered here, so each of the three sliding results can
     // make the wall's general status worse but never better.
     status_verifica_gen=Math.Min(status_verifica_gen,status_verifica_scorrimento);
     status_verifica_gen=Math.Min(status_verifica_gen,status_verifica_scorrimento_dormfond);
     status_verifica_gen=Math.Min(status_verifica_gen,status_verifica_scorrimento_fond);
    ((XmlElement)xver).SetAttribute("csic_min",Math.Round(csic_min,3).ToString());
    ((XmlElement)xver).SetAttribute("sovrares_rib_min",Math.Round(sovrares_rib_min,3).ToString());
    }
    /// <summary>
    ///  calcolo semplificato della verifica dei connettori alle estremitae' della parete
    /// </summary>
    public void verifica_connessione_solaio_NOOOO(ref clParCalcolo ParamCalcolo)
    {
     // The status stays -1 when any of the three guards returns, and becomes 999 only once all of
     // them pass.
     status_verifica_connessione_solaio=-1;
     if(num_archivio_std==-2)return;
     if(xlam_solaio_testa_numero==0)return;
     if(xlam_solaio_testa_verifica_giunto==0)return;
     status_verifica_connessione_solaio=999;
     double sovrares_Fd=XLam.connscorr_solaio_parete.Vrk_1;
     double som;
     foreach(  clSollecitazione soll in Sollecitazioni_combinate)
     {
      som=clFunctionsGen.func_calcola_somma_Arrdb(soll.V);
     }
    }//sub
    public List<clSollecitazione> parete_XLAM_get_list_sollecitazioni_x_maschi(List<clSollecitazione> ListSoll, int opt_carico_architravi_eccentrico)
    {
     // A null list gives null and an empty list gives an empty list. Errors below also return
     // null, so callers must check for null.
     if(ListSoll ==null) return null;
        List<clSollecitazione> Listappoggio = new List<clSollecitazione>();
     if(ListSoll.Count==0) return Listappoggio;
     int ntratti=XLam.ListTratti.Count;
        int nmaschi = Arr_Lx.GetLength(0);
     // When there is one pier per segment, each combination is copied as it is. Only Ni and Nf are
     // divided by 1000.
     if(nmaschi==ntratti)
     {
      clSollecitazione sappo;
      foreach(clSollecitazione soll in ListSoll )
      {
       sappo=new clSollecitazione();
                sappo.inizializza(nmaschi);
       sappo.copia_da_sollecitazione(soll,0,"");
       Listappoggio.Add(sappo);
       for(int i=0; i<nmaschi; i++)
       {
        sappo.Ni[i]=sappo.Ni[i]/1000;
        sappo.Nf[i]=sappo.Nf[i]/1000;
       }
      }
      return Listappoggio;
     }
     string sappo1="";
     // Distribution needs one axial value per segment; otherwise the user is told and null is
     // returned.
     if(ListSoll[0].N.Length !=ntratti)
     {
      sappo1="Impossibile calcolare le sollecitazioni per singoli maschi della parete "+numero.ToString();
      MessageBox.Show(sappo1 ,"calcolo sollecitazioni parete", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      xml_add_msg_marked(sappo1,"calcolo_soll","calcolo sollecitazioni pareti","controlli",true);
      xml_add_msg_marked(sappo1,"calcolo_soll","calcolo sollecitazioni pareti","verifiche",true);
      return null;
     }
     double lsub,lnetta=0;
     for(int isub=0; isub<ntratti; isub++)
     {
      lsub=Math.Abs(XLam.ListTratti[isub][1]-XLam.ListTratti[isub][0]);
      lnetta+=lsub;
     }
     // The net length is the wall width b minus the width of every opening. If nothing is left,
     // distribution is impossible.
     double sn=b;
     foreach(clApertura ap in Aperture)
     {
      sn-=ap.b;
     }
     if(sn<=0)
     {
      sappo1="Impossibile calcolare le sollecitazioni per singoli maschi della parete "+numero.ToString();
      sappo1+=":\n lunghezza netta della parete = 0";
      MessageBox.Show(sappo1 ,"calcolo sollecitazioni parete", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      xml_add_msg_marked(sappo1,"calcolo_soll","calcolo sollecitazioni pareti","controlli",true);
      xml_add_msg_marked(sappo1,"calcolo_soll","calcolo sollecitazioni pareti","verifiche",true);
      return null;
     }
//
      List<double[,]> listplank = Xlam_Ni_M_N_rate_maschi_from_tratti();
      clSollecitazione SollNew;
      double sN, sV;
      foreach (clSollecitazione sollAPP in ListSoll)
      {
         SollNew = new clSollecitazione();
         SollNew.copia_da_sollecitazione(sollAPP, 1, "");
         SollNew.inizializza(nmaschi);
         Listappoggio.Add(SollNew);
         for (int i = 0; i < ntratti; i++)
         {
            sN = clFunctionsGen.func_calcola_somma_Arrdb(sollAPP.N);
            sV = clFunctionsGen.func_calcola_somma_Arrdb(sollAPP.V);
            double[,] arplank = listplank[i];
            double M= sollAPP.M[i];
            for (int im = 0; im < nmaschi;im++)
            {
               // These are assignments, not sums, so when several segment matrices give a nonzero
               // share to the same pier, the last segment's values stand. A pier whose share is
               // zero in every matrix is left as inizializza set it.
               if (arplank[im, 2] != 0)
               {
                  SollNew.N[im] = arplank[im, 2] * sN;
                  SollNew.V[im] = arplank[im, 2] * sV;

                  //momento da maglia trave spazio ortogonale alla parete
                  SollNew.Ni[im] = arplank[im, 0] * M;
                  SollNew.Nf[im] = arplank[im, 1] * M;
               }
            }
         }
         //momento in piano parete
         for (int im = 0; im < nmaschi; im++)
         {
            // Half of the pier's axial force is added to each end. Example: N = 40 raises both Ni
            // and Nf by 20.
            SollNew.Ni[im] += SollNew.N[im]/2;
            SollNew.Nf[im] += SollNew.N[im] / 2;
         }
      }
      return Listappoggio;
    }
}
}
