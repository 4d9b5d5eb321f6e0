using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Semantics;
using Vallavan.Folder;
using Vallavan.Syntax;
using System.Collections.Generic;
namespace Vallavan.Semantics
{
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class FindUsages
  {
    /// <summary>
    /// Searches either for a set of built-in functions or for a single declaration, depending on
    /// the target in options, and returns every usage found as a read-only list of links. The list
    /// is empty when the traversal records nothing.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<Link> findUsages(FindUsages.FindUsageOptions options)
    {
      // The traversal starts from a top node path built from the object metadata in options, so
      // every link found is rooted at that object.
      NodePath topNodePath = NodePath.NewTop(new ObjectMetadataStep(options.eap, options.eao));
      // One combiner is supplied for each kind of statement, expression, code, property, page,
      // report, table, query, XML port, enum, .NET and object node. The same set serves both
      // branches below, so a node kind left out here would be skipped by both kinds of search.
      Combiners<NodePath, Unit> stmtExprDeclarationCombiners = new Combiners<NodePath, Unit>(new StmtCombiners<NodePath, Unit>(FindUsages.bee.ear, FindUsages.bef.eas, FindUsages.beg.eat, FindUsages.beh.eau, FindUsages.bei.eav, FindUsages.bej.eaw, FindUsages.bek.eax, FindUsages.bel.eay, FindUsages.bem.eaz, FindUsages.ben.eba, FindUsages.beo.ebb, FindUsages.bep.ebc, FindUsages.beq.ebd, FindUsages.ber.ebe, FindUsages.bes.ebf, FindUsages.bet.ebg, FindUsages.bev.ebi, FindUsages.bew.ebj, FindUsages.bex.ebk, FindUsages.bey.ebl, FindUsages.bez.ebm, FindUsages.bfa.ebn), new Vallavan.Folder.ExpCombiners<NodePath, Unit>(FindUsages.bfb.ebo, FindUsages.bfc.ebp, FindUsages.bfd.ebq, FindUsages.bfe.ebr, FindUsages.bff.ebs, FindUsages.bfg.ebt, FindUsages.bfh.ebu, FindUsages.bfi.ebv, FindUsages.bfj.ebw, FindUsages.bfk.ebx, FindUsages.bfl.eby, FindUsages.bfm.ebz, FindUsages.bfn.eca, FindUsages.bfo.ecb, FindUsages.bfp.ecc, FindUsages.bfq.ecd, FindUsages.bfr.ece, FindUsages.bfs.ecf, FindUsages.bft.ecg, FindUsages.bfu.ech, FindUsages.bfv.eci), new Vallavan.Folder.CodeCombiners<NodePath, Unit>(FindUsages.bfw.ecj, FindUsages.bfx.eck, FindUsages.bfy.ecl, FindUsages.bga.ecn, FindUsages.bgb.eco, FindUsages.bgc.ecp, FindUsages.bgd.ecq, FindUsages.bge.ecr, FindUsages.bgf.ecs, FindUsages.bgg.ect, FindUsages.bgh.ecu, FindUsages.bgj.ecw, FindUsages.bgk.ecx, FindUsages.bgl.ecy, FindUsages.bgm.ecz, FindUsages.bgn.eda, FindUsages.bgo.edb, FindUsages.bgp.edc, FindUsages.bgq.edd, FindUsages.bgr.ede, FindUsages.bgs.edf, FindUsages.bgt.edg, FindUsages.bgu.edh, FindUsages.bgv.edi, FindUsages.bgw.edj, FindUsages.bgx.edk, FindUsages.bgy.edl, FindUsages.bgz.edm, FindUsages.bha.edn), new Vallavan.Folder.PropertyCombiners<NodePath, Unit>(FindUsages.bhb.edo, FindUsages.bhc.edp, FindUsages.bhd.edq, FindUsages.bhe.edr, FindUsages.bhf.eds, FindUsages.bhg.edt, FindUsages.bhh.edu, FindUsages.bhi.edv, FindUsages.bhj.edw, FindUsages.bhk.edx, FindUsages.bhm.edz, FindUsages.bhn.eea, FindUsages.bho.eeb, FindUsages.bhp.eec, FindUsages.bhq.eed, FindUsages.bhr.eee, FindUsages.bhs.eef, FindUsages.bht.eeg, FindUsages.bhu.eeh, FindUsages.bhw.eej, FindUsages.bhy.eel, FindUsages.bhz.eem, FindUsages.bia.een, FindUsages.bib.eeo, FindUsages.bic.eep, FindUsages.bie.eeq, FindUsages.bif.eer, FindUsages.big.ees, FindUsages.bii.eeu, FindUsages.bij.eev, FindUsages.bik.eew, FindUsages.bil.eex, FindUsages.bim.eey, FindUsages.bin.eez, FindUsages.bio.efa, FindUsages.bip.efb, FindUsages.biq.efc, FindUsages.bir.efd, FindUsages.bis.efe, FindUsages.bit.eff, FindUsages.biu.efg, FindUsages.biv.efh, FindUsages.biw.efi, FindUsages.bix.efj, FindUsages.biy.efk, FindUsages.biz.efl), new Vallavan.Folder.PageCombiners<NodePath, Unit>(FindUsages.bja.efm, FindUsages.bjb.efn, FindUsages.bjc.efo, FindUsages.bjd.efp, FindUsages.bje.efq, FindUsages.bjf.efr, FindUsages.bjg.efs, FindUsages.bjh.eft, FindUsages.bji.efu, FindUsages.bjj.efv, FindUsages.bjk.efw, FindUsages.bjm.efy, FindUsages.bjn.efz, FindUsages.bjo.ega, FindUsages.bjp.egb, FindUsages.bjq.egc, FindUsages.bjr.egd, FindUsages.bjs.ege, FindUsages.bjt.egf, FindUsages.bju.egg, FindUsages.bjv.egh, FindUsages.bjw.egi, FindUsages.bjx.egj, FindUsages.bjy.egk, FindUsages.bjz.egl, FindUsages.bka.egm, FindUsages.bkb.egn, FindUsages.bkc.ego, FindUsages.bkd.egp, FindUsages.bke.egq, FindUsages.bkf.egr, FindUsages.bkg.egs, FindUsages.bkh.egt, FindUsages.bki.egu, FindUsages.bkj.egv, FindUsages.bkk.egw, FindUsages.bkm.egy, FindUsages.bko.eha, FindUsages.bkp.ehb, FindUsages.bkq.ehc, FindUsages.bkr.ehd, FindUsages.bks.ehe, FindUsages.bkt.ehf, FindUsages.bku.ehg, FindUsages.bkv.ehh, FindUsages.bkw.ehi, FindUsages.bkx.ehj, FindUsages.bky.ehk, FindUsages.bkz.ehl, FindUsages.bla.ehm, FindUsages.blb.ehn, FindUsages.blc.eho, FindUsages.bld.ehp, FindUsages.ble.ehq, FindUsages.blf.ehr, FindUsages.blg.ehs, FindUsages.blh.eht, FindUsages.bli.ehu, FindUsages.blj.ehv, FindUsages.blk.ehw, FindUsages.bll.ehx, FindUsages.blm.ehy, FindUsages.bln.ehz), new Vallavan.Folder.ReportCombiners<NodePath, Unit>(FindUsages.blo.eia, FindUsages.blp.eib, FindUsages.blq.eic, FindUsages.blr.eid, FindUsages.blt.eif, FindUsages.blu.eig, FindUsages.blv.eih, FindUsages.blx.eij, FindUsages.bly.eik, FindUsages.blz.eil, FindUsages.bma.eim, FindUsages.bmb.ein, FindUsages.bmc.eio, FindUsages.bmd.eip, FindUsages.bme.eiq, FindUsages.bmf.eir, FindUsages.bmg.eis, FindUsages.bmh.eit, FindUsages.bmi.eiu, FindUsages.bmj.eiv, FindUsages.bmk.eiw, FindUsages.bml.eix, FindUsages.bmm.eiy, FindUsages.bmn.eiz, FindUsages.bmo.eja), new Vallavan.Folder.TableCombiners<NodePath, Unit>(FindUsages.bmp.ejb, FindUsages.bmq.ejc, FindUsages.bmr.ejd, FindUsages.bmt.ejf, FindUsages.bmu.ejg, FindUsages.bmv.ejh, FindUsages.bmw.eji, FindUsages.bmx.ejj, FindUsages.bmy.ejk, FindUsages.bmz.ejl, FindUsages.bna.ejm, FindUsages.bnb.ejn, FindUsages.bnc.ejo, FindUsages.bne.ejq, FindUsages.bng.ejs), new Vallavan.Folder.QueryCombiners<NodePath, Unit>(FindUsages.bnh.ejt, FindUsages.bni.eju, FindUsages.bnj.ejv, FindUsages.bnk.ejw, FindUsages.bnl.ejx, FindUsages.bnn.ejz, FindUsages.bno.eka), new Vallavan.Folder.XmlPortCombiners<NodePath, Unit>(FindUsages.bnp.ekb, FindUsages.bnq.ekc, FindUsages.bnr.ekd, FindUsages.bns.eke, FindUsages.bnt.ekf, FindUsages.bnu.ekg, FindUsages.bnv.ekh, FindUsages.bnx.ekj, FindUsages.bny.ekk), new Vallavan.Folder.EnumCombiners<NodePath, Unit>(FindUsages.bnz.ekl, FindUsages.boa.ekm, FindUsages.bob.ekn), new Vallavan.Folder.DotNetCombiners<NodePath, Unit>(FindUsages.boc.eko, FindUsages.bod.ekp, FindUsages.boe.ekq, FindUsages.bof.ekr, FindUsages.bog.eks, FindUsages.boh.ekt), new Vallavan.Folder.ObjectCombiners<NodePath, Unit>(FindUsages.boj.ekv, FindUsages.bok.ekw, FindUsages.bom.eky, FindUsages.bon.ekz, FindUsages.boo.ela, FindUsages.boq.elc, FindUsages.bor.eld, FindUsages.bot.elf, FindUsages.bov.elh, FindUsages.box.elj, FindUsages.boy.elk, FindUsages.bpa.elm, FindUsages.ReportExtensionBodyCallback.eln, FindUsages.bpd.elp, FindUsages.bpf.elr, FindUsages.bph.elt, FindUsages.bpj.elv, FindUsages.bpl.elx, FindUsages.bpm.ely, FindUsages.bpn.elz, FindUsages.bpo.ema, FindUsages.bpp.emb, FindUsages.bpq.emc, FindUsages.bpr.emd, FindUsages.bps.eme, FindUsages.bpu.emg, FindUsages.bpw.emi, FindUsages.bpx.emj, FindUsages.bpy.emk, FindUsages.bpz.eml, FindUsages.bqb.emn, FindUsages.bqc.emo, FindUsages.bqd.emp));
      int tagFlag;
      // Only tag 8 of this option sets the flag. Every other tag leaves it false, and the flag is
      // used only on the declaration branch.
      if (options.ean.Tag == 8)
        tagFlag = 1;
      else
        tagFlag = 0;
      bool tagMatched = tagFlag != 0;
      // Both search branches append to this one list. It is wrapped read-only only after the
      // search finishes.
      List<Link> links = new List<Link>();
      DeclarationTarget objectToFind = options.eam;
      // The built-in function case is checked first. Every other kind of target falls through to
      // the declaration search.
      if (objectToFind is DeclarationTarget.BuiltInFunctions builtInFunctions)
      {
        FSharpList<DeclarationReference> builtInFunctionRefs = builtInFunctions.item;
        // A built-in function search needs a target object reference. Tag 0 of this option means
        // there is none, so the search stops with an exception instead of returning an empty list.
        if (options.eal.Tag == 0)
          throw new Exception("FindUsages called without target object reference");
        // An empty function list is treated as a caller error and throws. It never yields an empty
        // result.
        if (builtInFunctionRefs.Length == 0)
          throw new Exception("FindUsages built-in function search called with empty list of built-in functions");
        // The function references are mapped to strings before the search, so matching for this
        // branch works on those strings and not on the references themselves.
        FindUsages.FindUsagesInCode(options, topNodePath, stmtExprDeclarationCombiners, ListModule.Map<DeclarationReference, string>(FindUsages.bsg.end, builtInFunctionRefs), links);
      }
      else
      {
        // The final argument is always null when called from here.
        FindUsages.CollectDeclarationTargetUsages(options, topNodePath, stmtExprDeclarationCombiners, tagMatched, links, objectToFind, null);
      }
      // AsReadOnly wraps the list without copying it, so callers cannot add or remove links
      // through the result.
      return links.AsReadOnly();
    }
  }
}
