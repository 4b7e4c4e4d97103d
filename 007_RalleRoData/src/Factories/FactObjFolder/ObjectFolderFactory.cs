/*
 * Manages folders attached to objects of a given scope and the document links inside them, mapping
 * ObjectFolders entities to ObjectFolderRow values. Folders form a tree through ParentId, so
 * removal first detaches child folders and deletes a folder's ObjectDocs before deleting the
 * folder itself. Reads filter by object id and scope and decide visibility from the owning UserId.
 * FetchObjectFolder also checks the HasAccessUserID list parsed from the AdditionalTerms JSON.
 * ExistsSpecialFolder tests the Special flags one flag at a time.
 */
using Newtonsoft.Json;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.ObjectFolders;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using NLog;

namespace RalleRo.Data.Factories.FactObjFolder;

public class ObjectFolderFactory : DbFactory
{
    /// <summary>
    ///     Set folder for object
    /// </summary>
    /// <param name="folder"></param>
    /// <returns></returns>
    public int SetObjectFolder(ObjectFolderRow folder)
    {
        using var context = DbContextBuilder.Build();
        var folderEntity = new Data.ObjectFolders
        {
            Name = folder.Name, Description = folder.Description, ObjectId = folder.ObjectId,
            ObjectScope = (short)folder.ObjectScope, ParentId = folder.ParentId,
            UserId = folder.UserId == null ? null : folder.UserId, Special = (short)folder.Special,
            AdditionalTerms = folder.AdditionalTerms
        };

        context.ObjectFolders.Add(folderEntity);
        // SaveChanges fills in the generated key, which is why the Id is read only after the save.
        context.SaveChanges();

        return folderEntity.Id;
    }

    /// <summary>
    ///     Update existing folder for object
    /// </summary>
    /// <param name="folder"></param>
    /// <returns></returns>
    public bool UpdateObjectFolder(ObjectFolderRow folder)
    {
        using var context = DbContextBuilder.Build();
        var folderEntity = context.ObjectFolders.Include(i => i.ObjectDocs)
            .FirstOrDefault(f => f.Id == folder.Id)!;

        // Only the name, description, owner and terms change, while the object, scope, parent and
        // Special stay as created. The result is false when no value actually differed.
        folderEntity.Name = folder.Name;
        folderEntity.Description = folder.Description;
        folderEntity.UserId = folder.UserId == null ? null : folder.UserId;
        folderEntity.AdditionalTerms = folder.AdditionalTerms;

        return context.SaveChanges() > 0;
    }

    /// <summary>
    ///     Remove folder from bd
    /// </summary>
    /// <param name="folderId">Folder id</param>
    /// <param name="removeSame">Remove this folder from all of same object</param>
    /// <returns></returns>
    public bool RemoveObjectFolder(int folderId, bool removeSame = false)
    {
        using var context = DbContextBuilder.Build();

        //  remove links
        foreach (var folder in context.ObjectFolders.Where(w => w.ParentId == folderId)) folder.ParentId = null;

        var folderEntity = context.ObjectFolders.Include(i => i.ObjectDocs)
            .FirstOrDefault(f => f.Id == folderId);
        if (folderEntity == null) return false;

        context.ObjectDocs.RemoveRange(folderEntity.ObjectDocs);
        context.ObjectFolders.Remove(folderEntity);
        // With removeSame, every folder that shares the object, scope and Special value is removed
        // the same way. All changes, including the first folder, reach the database in the single
        // SaveChanges at the end.
        if (removeSame)
            foreach (var item in context.ObjectFolders.Include(i => i.ObjectDocs)
                         .Where(f => f.ObjectId == folderEntity.ObjectId &&
                                     f.ObjectScope == folderEntity.ObjectScope && f.Special == folderEntity.Special))
            {
                //remove links
                foreach (var folder in context.ObjectFolders.Where(w => w.ParentId == item.Id))
                    folder.ParentId = null;

                var folderEntity2 = context.ObjectFolders.Include(i => i.ObjectDocs)
                    .FirstOrDefault(f => f.Id == item.Id)!;

                context.ObjectDocs.RemoveRange(folderEntity2.ObjectDocs);
                context.ObjectFolders.Remove(folderEntity2);
            }

        return context.SaveChanges() > 0;
    }

    /// <summary>
    ///     This function selects a folder from the database by ID.
    /// </summary>
    /// <param name="id"> ID of folder.</param>
    /// <returns></returns>
    public ObjectFolderRow GetObjectFolder(int id)
    {
        using var context = DbContextBuilder.Build();
        var folderRows = new ObjectFolderRow();
        var objectFolderEntities = context.ObjectFolders.Include(i => i.ObjectDocs)
            .FirstOrDefault(f => f.Id == id);

        // If no folder matches id, an ObjectFolderRow with default values is returned rather than
        // null.
        if (objectFolderEntities != null)
        {
            folderRows.Id = objectFolderEntities.Id;
            folderRows.Name = objectFolderEntities.Name;
            folderRows.Description = objectFolderEntities.Description;
            folderRows.ParentId = objectFolderEntities.ParentId;
            folderRows.ObjectId = objectFolderEntities.ObjectId;
            folderRows.ObjectScope = (ObjectFolderScope)objectFolderEntities.ObjectScope!.Value;
            folderRows.UserId = objectFolderEntities.UserId ?? null;
            folderRows.Special = (SpecialProps)objectFolderEntities.Special;
            folderRows.AdditionalTerms = objectFolderEntities.AdditionalTerms;

            foreach (var docs in objectFolderEntities.ObjectDocs)
                folderRows.ListObjectDocs.Add(new ObjectDocsRow
                {
                    Id = docs.Id, DocFlowId = docs.DocFlowId, InDate = docs.InDate,
                    ObjectFolderId = docs.ObjectFolderId, Remark = docs.Remark
                });
        }

        return folderRows;
    }

    public List<ObjectFolderRow> FetchObjectFolder(int?[] ids, ObjectFolderScope scope, int userId)
    {
        using var context = DbContextBuilder.Build();
        // An empty ids array turns off the object filter, so every folder in the scope is
        // considered.
        var idsLength = ids.Length == 0;
        var objectFolderEntities = context.ObjectFolders.Include(i => i.ObjectDocs)
            .Where(w => (idsLength || ids.Contains(w.ObjectId)) &&
                        w.ObjectScope == (short)scope);
        var listFolders = new List<ObjectFolderRow>();
        foreach (var entity in objectFolderEntities)
        {
            // A null AdditionalTerms becomes an empty string, which deserializes to null and falls
            // back to default terms.
            var terms = JsonConvert.DeserializeObject<AdditionalTerms>(entity.AdditionalTerms ?? string.Empty) ??
                        new AdditionalTerms();
            // An unowned folder is visible to everyone. An owned folder is kept only if userId is
            // the owner or appears in HasAccessUserID: with owner 5 and access list [7], it passes
            // for users 5 and 7 and is skipped for user 9.
            if (entity.UserId != null)
                if (!terms.HasAccessUserID.Concat(new[] { entity.UserId.GetValueOrDefault() }).ToArray()
                        .Any(a => a == userId))
                    continue;
            var folderRow = new ObjectFolderRow
            {
                Id = entity.Id, ObjectId = entity.ObjectId, ObjectScope = (ObjectFolderScope)entity.ObjectScope!.Value,
                Name = entity.Name, Description = entity.Description, ParentId = entity.ParentId, UserId = entity.UserId,
                Special = (SpecialProps)entity.Special, AdditionalTerms = entity.AdditionalTerms
            };
            foreach (var docs in entity.ObjectDocs)
                folderRow.ListObjectDocs.Add(new ObjectDocsRow
                {
                    Id = docs.Id, DocFlowId = docs.DocFlowId, InDate = docs.InDate,
                    ObjectFolderId = docs.ObjectFolderId, Remark = docs.Remark
                });
            listFolders.Add(folderRow);
        }

        return listFolders;
    }

    public long[] GetObjectDocIds(int id, ObjectFolderScope scope, int userId)
    {
        using var context = DbContextBuilder.Build();
        // Returns the DocFlowId of every document in the visible folders of the object. Unlike
        // FetchObjectFolder, only ownership is checked here, and the AdditionalTerms access list
        // is not.
        return context.ObjectFolders.Include(i => i.ObjectDocs)
            .Where(w => w.ObjectId == id && w.ObjectScope == (short)scope && (w.UserId == null || w.UserId == userId))
            .SelectMany(sm => sm.ObjectDocs.Select(d => d.DocFlowId)).ToArray();
    }

    public bool SetParentId(int folderId, int? parentId)
    {
        using var context = DbContextBuilder.Build();
        try
        {
            var folder = context.ObjectFolders.FirstOrDefault(f => f.Id == folderId);
            if (folder != null) folder.ParentId = parentId;

            // A missing folder is left unchanged and the call still returns true; only an
            // exception from the save gives false.
            context.SaveChanges();
            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            return false;
        }
    }

    public bool ExistsSpecialFolder(int? objectId, SpecialProps special)
    {
        using var context = DbContextBuilder.Build();
        // special is split into each nonzero enum member fully contained in it. For example, if
        // members 1 and 2 exist and special is 3, values holds 1 and 2, plus 3 if 3 is also a
        // member.
        var values = Enum.GetValues(typeof(SpecialProps))
            .Cast<SpecialProps>().Where(flag => flag != 0 && (special & flag) == flag).Select(flag => (int)flag)
            .ToArray();
        // True if the object already has a folder whose Special exactly equals one of those
        // values; a folder with combined flags matches only when that combination is itself a
        // member.
        return context.ObjectFolders.Any(f =>
            f.ObjectId == objectId && values.Contains(f.Special));
    }
}
