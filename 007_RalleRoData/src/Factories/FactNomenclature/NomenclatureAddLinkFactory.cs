/*
 * Stores and reads the additional link rows attached to nomenclature items, converting between
 * NomenclatureAddLinkRow and the NomenclatureAddLink entity. The entity keeps the variety as a
 * byte, and reads turn it back into AddLinkVariety. Each method builds its own context and
 * disposes of it on exit. The two write methods log any exception and return false instead of
 * throwing.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Nomenclature;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace RalleRo.Data.Factories.FactNomenclature;

public class NomenclatureAddLinkFactory : DbFactory
{
    public bool SetAddLink(List<NomenclatureAddLinkRow> linkRows)
    {
        try
        {
            using var context = DbContextBuilder.Build();
            var addLincs = new List<NomenclatureAddLink>();
            // All rows are queued and then written by one SaveChanges, so an empty list saves
            // nothing and still returns true.
            foreach (var row in linkRows) addLincs.Add(new NomenclatureAddLink
            {
                NomenclatureId = row.NomenclatureId, LinkedId = row.LinkedId, AddLincVariety = (byte)row.AddLincVariety,
                ParentId = row.ParentId
            });

            context.NomenclatureAddLink.AddRange(addLincs);
            context.SaveChanges();
        }
        catch (Exception e)
        {
            Logger.Error(e);
            return false;
        }

        return true;
    }

    public bool UpdateAddLink(int nomId, List<NomenclatureAddLinkRow> linkRows)
    {
        try
        {
            using var context = DbContextBuilder.Build();
            // Replacement is delete-then-insert: every link of nomId is removed first in its own
            // SaveChanges, so if the later insert fails, those deletions are already committed.
            var existList = context.NomenclatureAddLink.Where(w => w.NomenclatureId == nomId).ToList();
            if (existList.Any())
            {
                context.NomenclatureAddLink.RemoveRange(existList);
                context.SaveChanges();
            }

            var addLincs = new List<NomenclatureAddLink>();
            // New rows take NomenclatureId from each row, not from nomId, so rows carrying another
            // id land under that other item.
            foreach (var row in linkRows) addLincs.Add(new NomenclatureAddLink
            {
                NomenclatureId = row.NomenclatureId, LinkedId = row.LinkedId, AddLincVariety = (byte)row.AddLincVariety,
                ParentId = row.ParentId
            });

            if (addLincs.Any())
            {
                context.NomenclatureAddLink.AddRange(addLincs);
                context.SaveChanges();
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
            return false;
        }

        return true;
    }

    /// <summary>
    ///     Метод обращения к БД для выборки списка доп.полей для найденных списков номенклатур
    /// </summary>
    /// <param name="numIds"></param>
    /// <returns></returns>
    public List<NomenclatureAddLinkRow> FetchAddLincList(int[] numIds)
    {
        var result = new List<NomenclatureAddLinkRow>();
        using var context = DbContextBuilder.Build();
        // numIds.Contains becomes a single set filter in the query, and an empty array yields an
        // empty list.
        foreach (var row in context.NomenclatureAddLink.Where(w => numIds.Contains(w.NomenclatureId)))
            result.Add(new NomenclatureAddLinkRow
            {
                Id = row.Id, NomenclatureId = row.NomenclatureId, LinkedId = row.LinkedId,
                AddLincVariety = (AddLinkVariety)row.AddLincVariety, ParentId = row.ParentId
            });

        return result;
    }
}
