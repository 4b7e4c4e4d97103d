/*
 * Keeps hierarchical settings in the single Values table, opening and disposing a fresh database
 * context in each method. A section row is found by its KeyName. Organization rows sit under a
 * section with KeyName OrgName, and each organization's settings are child rows whose ParentId is
 * the organization's Id. The public section helpers pass a section name to assignOrgSettings,
 * which creates the section and organization rows when needed and then replaces all of the
 * organization's children. getValues reads children back by section, organization name and
 * requested keys.
 */
using RalleRo.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace RalleRo.Data.Factories.Values {
    public partial class ValuesFactory {
        public const string cIsEdited = "IsEdited";
        public const string cParentId = "ParentId";


        #region  taxcom settings
        public const string cTaxcomSettings = "TaxcomSettings";
        public const string cOrgName = "OrgName";

        public const string cSubjectID = "SubjectId";
        #endregion


        #region Кабинет ЦБ
        public const string cCabinetCbSettings = "CabinetCbSettings";
        #endregion

        /// <summary>
        /// Id is not copied, so a row added from this object gets a newly generated key when saved.
        /// </summary>
        public static RalleRo.Data.Values BoxToValue(ValueBox box) {
            return new Data.Values() {
                ParentId = box.ParentId,
                KeyName = box.KeyName,
                Value = box.Value,
                Note = box.Note
            };
        }

        public static int saveValue(ValueBox box) {

            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                // A non-positive Id always inserts a new row. The returned Id is the stored row's,
                // so after an insert the caller receives the generated key.
                RalleRo.Data.Values val = box.Id > 0
                     ? SafeKeepEntities.Values.Where(w => w.Id == box.Id).FirstOrDefault()
                     : null;

                // A positive Id with no matching row also ends up here, so it inserts rather than
                // fails.
                if(val == null) {
                    val = BoxToValue(box);
                    SafeKeepEntities.Values.Add(val);
                }
                else {
                    // An update changes only Value; the box's ParentId, KeyName and Note are
                    // ignored for an existing row.
                    val.Value = box.Value;
                }

                SafeKeepEntities.SaveChanges();
                return val.Id;
            }
        }

        public static Dictionary<int, Dictionary<string, string>> getCabinetCBSettings() =>
        getSettingsBySectionName(cCabinetCbSettings, null);


        //TaxcomSettings
        public static Dictionary<int, Dictionary<string, string>> getTaxComSettings() =>
        getSettingsBySectionName(cTaxcomSettings, null);


        public static int assignCabinetCbOrgSettings(int parentId, Dictionary<string, string> settings) =>
        assignOrgSettings(cCabinetCbSettings, parentId, settings);
        
        public static int assignTaxComOrgSettings(int parentId, Dictionary<string, string> settings) =>
        assignOrgSettings(cTaxcomSettings, parentId, settings);

        /// <summary>
        /// These keys are never written as child rows; OrgName is stored on the organization row
        /// itself.
        /// </summary>
        public static string[] cKeysExcept = new string[] { cIsEdited, cParentId, cOrgName };
        /// <summary>
        /// Only a negative parentId creates an organization: the section is found or created, then
        /// an OrgName row is added and saved at once, so its generated Id can serve as parentId for
        /// the children. In that case settings must contain OrgName, or the indexer throws
        /// KeyNotFoundException. Any other parentId is used as the Id of an existing organization,
        /// and that row's name is left unchanged.
        /// </summary>
        protected static int assignOrgSettings(string settingsSectionName, int parentId, Dictionary<string, string> settings) {
            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                RalleRo.Data.Values parent = null;
                if (parentId < 0) {
                    parentId = getSectionId(settingsSectionName, true);
                    parent = new Data.Values() {
                        ParentId = parentId,
                        KeyName = cOrgName,
                        Value = settings[cOrgName]
                    };
                    SafeKeepEntities.Values.Add(parent);
                    SafeKeepEntities.SaveChanges();
                    parentId = parent.Id;
                }

                // Every existing child is removed before the filtered pairs are added, and one
                // SaveChanges commits both. For example, {OrgName:"A", IsEdited:"1", Login:"x",
                // Pass:""} leaves only a Login child, so clearing a value deletes its key.
                SafeKeepEntities.Values.RemoveRange(SafeKeepEntities.Values.Where(w => parentId == w.ParentId));
                foreach (KeyValuePair<string, string> pair in settings
                    .Where(w => !cKeysExcept.Contains(w.Key))
                    .Where(p => !string.IsNullOrEmpty(p.Value))) {
                    SafeKeepEntities.Values.Add(new Data.Values() {
                        ParentId = parentId,
                        KeyName = pair.Key,
                        Value = pair.Value
                    });
                }

                SafeKeepEntities.SaveChanges();
                return parentId;
            }
        }



        /// <summary>
        /// Takes the first row whose KeyName equals the section name, whatever its ParentId. It
        /// returns -1 when there is none and createIfEmpty is false. A created section row gets an
        /// empty Value and no ParentId.
        /// </summary>
        private static int getSectionId(string sectionName, bool createIfEmpty) {
            int parentId = -1;
            RalleRo.Data.Values parent = null;
            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                parent = SafeKeepEntities.Values.FirstOrDefault(v => sectionName == v.KeyName);
                if (parent == null && createIfEmpty) {
                    parent = new Data.Values() {
                        KeyName = sectionName,
                        Value = string.Empty
                    };
                    SafeKeepEntities.Values.Add(parent);
                    SafeKeepEntities.SaveChanges();
                }
                parentId = parent != null ? parent.Id : -1;
            }
            return parentId;
        }
        /// <summary>
        /// Finds the organization by Id and OrgName key. If none matches, for example when ID is
        /// -1, it adds a new organization under the section, created if missing. Either way it
        /// returns the Id of the row that now holds the name.
        /// </summary>
        public static int updateOrgName(string settingsSectionName, int ID, string newOrgName) {
            int ret = -1;
            RalleRo.Data.Values parent = null;
            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                parent = SafeKeepEntities.Values.FirstOrDefault(v => ID == v.Id && cOrgName == v.KeyName);
                if (parent != null) {
                    parent.Value = newOrgName;
                    SafeKeepEntities.SaveChanges();
                }
                else {
                    int sectionId = getSectionId(settingsSectionName, true);
                    parent = new Data.Values();
                    parent.ParentId = sectionId;
                    parent.KeyName = cOrgName;
                    parent.Value = newOrgName;
                    SafeKeepEntities.Values.Add(parent);
                    SafeKeepEntities.SaveChanges();
                }
                ret = parent.Id;
            }
            return ret;
        }

        /// <summary>
        /// Unlike saveValue, an existing row has all four fields overwritten, so the default Note
        /// of "" replaces any stored note.
        /// </summary>
        private int ValueInsertUpdate(int Id, string KeyName,
            string Value, int? ParentId = null, string Note = "") {
            RalleRo.Data.Values val = null;
            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                if (Id > 0) {
                    val = SafeKeepEntities.Values.FirstOrDefault(f => f.Id == Id);
                    val.ParentId = ParentId;
                    val.KeyName = KeyName;
                    val.Value = Value;
                    val.Note = Note;
                }
                else {
                    val = new Data.Values() {
                        ParentId = ParentId,
                        KeyName = KeyName,
                        Value = Value,
                        Note = Note
                    };
                    SafeKeepEntities.Values.Add(val);
                }

                SafeKeepEntities.SaveChanges();
                return val.Id;
            }
        }

        /// <summary>
        /// Deletes the organization's child rows and then the organization row in one SaveChanges.
        /// Returns true only after saving; failures come out as exceptions, not as false.
        /// </summary>
        public static bool RemoveTaxComOrg(int ParentId) {
            bool bRet = false;
            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                SafeKeepEntities.Values.RemoveRange(SafeKeepEntities.Values.Where(w => ParentId == w.ParentId));
                SafeKeepEntities.Values.Remove(SafeKeepEntities.Values.Where(w => ParentId == w.Id).FirstOrDefault());
                SafeKeepEntities.SaveChanges();
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Returns an empty list when the section or organization is not found. Otherwise it
        /// returns one box per requested key, in the order given. A missing key yields a
        /// placeholder with an empty Value, Id -1 and the organization's Id as ParentId, so passing
        /// it to saveValue inserts a new child.
        /// </summary>
        public static IList<ValueBox> getValues(string settingsSectionName, string org, params string[] keyNames) {
            IList<ValueBox> ret = new List<ValueBox>();
            using (SafeKeepEntities SafeKeepEntities = DbContextBuilder.Build()) {
                int sectionId = getSectionId(settingsSectionName, false);
                if (sectionId > 0) {
                    RalleRo.Data.Values parent = SafeKeepEntities.Values
                        .FirstOrDefault(v => cOrgName == v.KeyName && org == v.Value && v.ParentId == sectionId);
                    if (parent != null) {
                        foreach (string keyName in keyNames) {
                            RalleRo.Data.Values child = SafeKeepEntities.Values
                                .FirstOrDefault(w => w.ParentId == parent.Id && w.KeyName == keyName);
                            ValueBox vb = child != null
                                ? new ValueBox(child.KeyName, child.Value, child.Id, child.ParentId, child.Note)
                                : new ValueBox(keyName,
                                string.Empty, -1, parent.Id, "");
                            ret.Add(vb);
                        }
                    }
                }
            }
            return ret;
        }

    }
}
