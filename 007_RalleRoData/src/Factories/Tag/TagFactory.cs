/*
 * Manages tag definitions (TagDocument: a name, a system flag and a value type) and the tag values
 * attached to document-flow documents (TagRelDocument). Every method opens and disposes its own
 * context. The Save methods route Id 0 to an insert and any other Id to an update, and the
 * entities are mapped to and from edit objects. The DocsBy methods return the DocFlowIds of
 * matching values, comparing tag names case-insensitively. DocsByTagIds picks one of the typed
 * searches per value row according to the tag's stored type.
 */
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace RalleRo.Data.Factories.Tag
{
    public class TagFactory
    {
        /// <summary>
        /// Unsaved template: not a system tag, string type, and a default Id, so SaveTagRef will
        /// insert it.
        /// </summary>
        public TagDocumentRefEdit CreateTagRef()
        {
            var tagDocumentRefEdit = new TagDocumentRefEdit()
            {
                IsSystem = false,
                TagType = TagType.StringType
            };

            return tagDocumentRefEdit;
        }
        /// <summary>
        /// Returns null when the id is unknown. The stored int TagType is cast back to the enum.
        /// </summary>
        public TagDocumentRefEdit GetTagRef(long id)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var tag = cntx.TagDocument.FirstOrDefault(t => t.Id == id);

                if (tag == null) return null;

                return new TagDocumentRefEdit()
                {
                    Id = tag.Id,
                    IsSystem = tag.IsSystem,
                    TagName = tag.TagName,
                    TagType = (TagType)tag.TagType,
                };
            }
        }
        /// <summary>
        /// An empty or null tagName returns all tags. Otherwise only names containing it, ignoring
        /// case, are returned. Results are sorted by name and materialised before the context
        /// closes.
        /// </summary>
        public List<TagDocumentRefEdit> GetAllTagRef(string tagName = "")
        {
            var tlist = new List<TagDocumentRefEdit>();

            using (var cntx = DbContextBuilder.Build())
            {
                var data = cntx.TagDocument.Select(t => t);

                if (!string.IsNullOrEmpty(tagName))
                {
                    data = data.Where(t => t.TagName.ToUpper().Contains(tagName.ToUpper()));
                }

                var query = data.OrderBy(r => r.TagName).ToList();
                foreach (var tag in query)
                {
                    tlist.Add(new TagDocumentRefEdit()
                    {
                        TagName = tag.TagName,
                        Id = tag.Id,
                        IsSystem = tag.IsSystem,
                        TagType = (TagType)tag.TagType,
                    });
                }
            }

            return tlist;
        }
        /// <summary>
        /// True when some other tag (a different Id) already has this name ignoring case. Passing
        /// the tag's own Id excludes it from the check, so a tag can be renamed to a different
        /// casing of its own name.
        /// </summary>
        public bool CheckExistTagRefName(string tagName, long id)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var data = cntx.TagDocument.Any(t => t.TagName.ToUpper() == tagName.ToUpper() && t.Id != id);
                return data;
            }
        }
        /// <summary>
        /// On update the existing Id is returned as is, whether or not UpdateTagRefObject found the
        /// row.
        /// </summary>
        public long SaveTagRef(TagDocumentRefEdit edit)
        {
            if (edit.Id == 0)
            {
                var id = InsertTagRefObject(edit);
                // A zero from the insert leaves edit.Id at 0, so the caller sees 0.
                if (id != 0)
                {
                    edit.Id = id;
                }
            }
            else
            {
                UpdateTagRefObject(edit);
            }
            return edit.Id;
        }
        /// <summary>
        /// The key is read back from objT after SaveChanges has stored the entity.
        /// </summary>
        private long InsertTagRefObject(TagDocumentRefEdit tag)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var objT = new TagDocument()
                {
                    Id = tag.Id,
                    TagName = tag.TagName,
                    IsSystem = tag.IsSystem,
                    TagType = (int)tag.TagType,
                };

                cntx.TagDocument.Add(objT);
                cntx.SaveChanges();

                return objT.Id;
            }

        }
        /// <summary>
        /// Only the name and type are written; IsSystem keeps its stored value. Returns 0 when the
        /// row is not found.
        /// </summary>
        private long UpdateTagRefObject(TagDocumentRefEdit obj)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var objT = cntx.TagDocument.FirstOrDefault(t => t.Id == obj.Id);

                if (objT == null) return 0;


                objT.TagName = obj.TagName;
                objT.TagType = (int)obj.TagType;

                cntx.SaveChanges();

                return objT.Id;
            }

        }
        /// <summary>
        /// Loads the attached values so it can refuse to delete a tag that is still used by any
        /// document. A missing id or an in-use tag just returns without a signal.
        /// </summary>
        public void DeleteTagRef(long tagId)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var objT = cntx.TagDocument.Include(t => t.TagRelDocument).FirstOrDefault(td => td.Id == tagId);
                if (objT == null) return;
                if (objT.TagRelDocument.Any()) return;

                cntx.TagDocument.Remove(objT);
                cntx.SaveChanges();
            }
        }
        /// <summary>
        /// Applies the same rule as DeleteTagRef. A missing tag counts as deletable.
        /// </summary>
        public bool CanDeleteTagRef(long tagId)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var objT = cntx.TagDocument.Include(t => t.TagRelDocument).FirstOrDefault(td => td.Id == tagId);
                if (objT == null) return true;

                return !objT.TagRelDocument.Any();
            }
        }




        /// <summary>
        /// Returns the values attached to one document, optionally filtered by a case-insensitive
        /// substring of the tag name and sorted by tag name. The name and type come from the
        /// included TagDocument.
        /// </summary>
        public List<TagRelDocumentEdit> GetAllTagRelDoc(long docFlowId, string tagName = "")
        {
            var tlist = new List<TagRelDocumentEdit>();

            using (var cntx = DbContextBuilder.Build())
            {
                var data = cntx.TagRelDocument.Include(td => td.TagDocument).
                    Where(t => t.DocFlowId == docFlowId).Select(t => t);

                if (!string.IsNullOrEmpty(tagName))
                {
                    data = data.Where(t => t.TagDocument.TagName.ToUpper().Contains(tagName.ToUpper()));
                }

                var query = data.OrderBy(r => r.TagDocument.TagName).ToList();

                foreach (var tag in query)
                {
                    tlist.Add(new TagRelDocumentEdit()
                    {
                        Id = tag.Id,
                        DocFlowId = docFlowId,
                        TagDecimalValue = tag.TagDecimalValue,
                        TagDocumentId = tag.TagDocumentId,
                        TagName = tag.TagDocument.TagName,
                        TagTimestampValue = tag.TagTimestampValue,
                        TagValue = tag.TagValue,
                        TypeOfTag = (TagType)tag.TagDocument.TagType,
                    });
                }
            }

            return tlist;
        }

        /// <summary>
        /// Template for a new value on document docId. Its Logik type means no value field is kept
        /// on save.
        /// </summary>
        public TagRelDocumentEdit CreateTagRel(long docId)
        {
            var obj = new TagRelDocumentEdit()
            {
                TypeOfTag = TagType.Logik,
                DocFlowId = docId,
            };

            return obj;
        }
        /// <summary>
        /// Returns null when the id is unknown. TagName and TypeOfTag are taken from the linked
        /// definition.
        /// </summary>
        public TagRelDocumentEdit GetTagRel(long id)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var td = cntx.TagRelDocument.Include(td1 => td1.TagDocument).FirstOrDefault(td => td.Id == id);

                if (td == null) return null;

                return new TagRelDocumentEdit()
                {
                    Id = td.Id,
                    DocFlowId = td.DocFlowId,
                    TagDecimalValue = td.TagDecimalValue,
                    TagDocumentId = td.TagDocumentId,
                    TagName = td.TagDocument.TagName,
                    TagTimestampValue = td.TagTimestampValue,
                    TagValue = td.TagValue,
                    TypeOfTag = (TagType)td.TagDocument.TagType,
                };
            }
        }
        /// <summary>
        /// Uses the same insert-or-update rule as SaveTagRef, including returning the old Id when
        /// the update finds no row.
        /// </summary>
        public long SaveTagRel(TagRelDocumentEdit edit)
        {
            if (edit.Id == 0)
            {
                var id = InsertTagRelObject(edit);
                if (id != 0)
                {
                    edit.Id = id;
                }
            }
            else
            {
                UpdateTagRelObject(edit);
            }
            return edit.Id;
        }
        private long UpdateTagRelObject(TagRelDocumentEdit edit)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var objT = cntx.TagRelDocument.FirstOrDefault(t => t.Id == edit.Id);

                if (objT == null) return 0;

                // Clears the value fields that do not belong to edit.TypeOfTag, which the caller
                // supplies rather than the stored definition. For example, DecimalType keeps only
                // TagDecimalValue, while Logik keeps none. The caller's edit object is changed
                // too.
                switch (edit.TypeOfTag)
                {
                    case TagType.Logik:
                        edit.TagValue = null;
                        edit.TagTimestampValue = null;
                        edit.TagDecimalValue = null;
                        break;
                    case TagType.StringType:
                        edit.TagTimestampValue = null;
                        edit.TagDecimalValue = null;
                        break;
                    case TagType.DecimalType:
                        edit.TagValue = null;
                        edit.TagTimestampValue = null;
                        break;
                    case TagType.DateType:
                        edit.TagValue = null;
                        edit.TagDecimalValue = null;
                        break;
                }


                objT.TagDecimalValue = edit.TagDecimalValue;
                // Only the date part is stored, so a value at 15:30 is saved as midnight of the
                // same day.
                objT.TagTimestampValue = edit.TagTimestampValue?.Date;
                // The value can be moved to another tag definition, but DocFlowId is never
                // updated.
                objT.TagDocumentId = edit.TagDocumentId;
                objT.TagValue = edit.TagValue;

                cntx.SaveChanges();

                return objT.Id;
            }

        }
        private long InsertTagRelObject(TagRelDocumentEdit edit)
        {
            using (var cntx = DbContextBuilder.Build())
            {

                // Same clearing rule as the update path, applied before the entity is built.
                switch (edit.TypeOfTag)
                {
                    case TagType.Logik:
                        edit.TagValue = null;
                        edit.TagTimestampValue = null;
                        edit.TagDecimalValue = null;
                        break;
                    case TagType.StringType:
                        edit.TagTimestampValue = null;
                        edit.TagDecimalValue = null;
                        break;
                    case TagType.DecimalType:
                        edit.TagValue = null;
                        edit.TagTimestampValue = null;
                        break;
                    case TagType.DateType:
                        edit.TagValue = null;
                        edit.TagDecimalValue = null;
                        break;
                }
                var objT = new TagRelDocument()
                {
                    Id = edit.Id,
                    DocFlowId = edit.DocFlowId,
                    TagDecimalValue = edit.TagDecimalValue,
                    TagDocumentId = edit.TagDocumentId,
                    TagTimestampValue = edit.TagTimestampValue?.Date,
                    TagValue = edit.TagValue,
                };

                cntx.TagRelDocument.Add(objT);
                cntx.SaveChanges();

                // The database-assigned key is read back after the save.
                return objT.Id;
            }

        }
        /// <summary>
        /// An unknown id is ignored.
        /// </summary>
        public void DeleteTagRel(long id)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var td = cntx.TagRelDocument.FirstOrDefault(t => t.Id == id);
                if (td == null) return;

                cntx.TagRelDocument.Remove(td);
                cntx.SaveChanges();
            }
        }



        /// <summary>
        /// Returns one DocFlowId per matching value row, so a document with the same tag twice
        /// appears twice.
        /// </summary>
        public List<long> DocsByTagName(string tagName)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var docIds = cntx.TagRelDocument.Include(td => td.TagDocument).Where(td => td.TagDocument.TagName.ToUpper() == tagName.ToUpper()).Select(td => td.DocFlowId).ToList();
                return docIds;
            }

        }
        /// <summary>
        /// Matches values containing tagValue, ignoring case.
        /// </summary>
        public List<long> DocsByTagValueString(string tagName, string tagValue)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var docIds = cntx.TagRelDocument.Include(td => td.TagDocument).Where(td => td.TagDocument.TagName.ToUpper() == tagName.ToUpper() && td.TagValue.ToUpper().Contains(tagValue.ToUpper())).Select(td => td.DocFlowId).ToList();
                return docIds;
            }
        }
        /// <summary>
        /// Exact decimal equality.
        /// </summary>
        public List<long> DocsByTagValueDecimal(string tagName, decimal tagValue)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var docIds = cntx.TagRelDocument.Include(td => td.TagDocument).Where(td => td.TagDocument.TagName.ToUpper() == tagName.ToUpper() && td.TagDecimalValue == tagValue).Select(td => td.DocFlowId).ToList();
                return docIds;
            }
        }
        /// <summary>
        /// Stored dates carry no time, so a tagValue with a time part other than midnight matches
        /// nothing.
        /// </summary>
        public List<long> DocsByTagValueDateTime(string tagName, DateTime tagValue)
        {
            using (var cntx = DbContextBuilder.Build())
            {
                var docIds = cntx.TagRelDocument.Include(td => td.TagDocument).Where(td => td.TagDocument.TagName.ToUpper() == tagName.ToUpper() && td.TagTimestampValue == tagValue).Select(td => td.DocFlowId).ToList();
                return docIds;
            }
        }
        /// <summary>
        /// The range includes startDate and excludes endDate.
        /// </summary>
        public List<long> DocsByTagValueDateTimeBetween(string tagName, DateTime startDate, DateTime endDate)
        {
            using (var cntx = DbContextBuilder.Build())
            {

                var docIds = cntx.TagRelDocument.Include(td => td.TagDocument).Where(td => td.TagDocument.TagName.ToUpper() == tagName.ToUpper() && (td.TagTimestampValue >= startDate && td.TagTimestampValue < endDate)).Select(td => td.DocFlowId).ToList();
                return docIds;
            }
        }



        /// <summary>
        /// Finds value rows whose definition Id is in ids. With no tagValue it returns their
        /// documents directly. Otherwise, for each row, it runs a typed search by that row's tag
        /// name. Results are appended per row, so ids can repeat, and Logik rows add nothing.
        /// </summary>
        public List<long> DocsByTagIds(long[] ids, string tagValue)
        {
            using (var cntx = DbContextBuilder.Build())
            {

                var tdRows = cntx.TagRelDocument.Include(i => i.TagDocument).Where(td => ids.Contains(td.TagDocumentId)).Select(td => td).Distinct();

                if (string.IsNullOrEmpty(tagValue))
                {
                    return tdRows.Select(s => s.DocFlowId).ToList();
                }

                var lst = new List<long>();

                foreach (var tdRow in tdRows)
                {
                    if (tdRow.TagDocument.TagType == (int)TagType.StringType)
                    {
                        lst.AddRange(DocsByTagValueString(tdRow.TagDocument.TagName, tagValue));
                        continue;
                    }

                    if (tdRow.TagDocument.TagType == (int)TagType.DecimalType)
                    {
                        // Parsing uses the current culture, so whether "12,5" or "12.5" is
                        // accepted depends on it. A value that does not parse skips the row.
                        var res = decimal.TryParse(tagValue, out decimal val);
                        if (res)
                        {
                            lst.AddRange(DocsByTagValueDecimal(tdRow.TagDocument.TagName, val));
                        }
                        continue;
                    }

                    if (tdRow.TagDocument.TagType == (int)TagType.DateType)
                    {
                        // A string that does not parse skips the row. A parsed time other than
                        // midnight finds nothing, because stored dates are truncated.
                        var res = DateTime.TryParse(tagValue, out DateTime val);
                        if (res)
                        {
                            lst.AddRange(DocsByTagValueDateTime(tdRow.TagDocument.TagName, val));
                        }
                        continue;
                    }
                }

                return lst;
            }
        }



    }
}
