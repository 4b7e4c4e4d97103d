/*
 * Edits one role permission block in a dialog. The block's two flat bit vectors (V1/M1 and V2/M2)
 * are unpacked into check-box lists on load and packed back only when OK is pressed. The ordered
 * document-type and nomenclature rules are edited in place on the block's MultiBlocks and
 * MultiBlocksNomenc lists. Each rule grid shares one action list: selecting a rule copies its V/M
 * into that list, and every check-box change or bulk button writes the list straight back into the
 * current rule. Load runs LoadPermissions before SetFormMode, which hides tabs and revoke columns
 * by BlockType, and each tab switch replaces the caption banner on the newly selected tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.UserActivity.Admin.Dialog;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.UserActivity.Admin
{
	public partial class PermBlockEditForm : Form
	{
	    /// <summary>
	    /// The block being edited. Rule lists are changed on this object directly as the user
	    /// works, while V1, M1, V2 and M2 are written to it only in btnOk_Click.
	    /// </summary>
	    private PermBlockEdit _permBlock;
	    /// <summary>
	    /// Fetched once in LoadPermissions and used only to turn a DocTypeId into a name in
	    /// gvSelectedDocs_CellFormatting.
	    /// </summary>
	    private List<GeneralDocType> _docTypeInfoList;
	    /// <summary>
	    /// Fetched once in LoadPermissions and used only to build the row text in
	    /// gvSelectedNomenc_CellFormatting.
	    /// </summary>
	    private List<NomenclatureRow> _nomencInfoList;
	    /// <summary>
	    /// Filled only for OrgBlock blocks, the only type that keeps the tpOrgs tab;
	    /// gcOrgs_CellFormatting maps each ObjectId to a name from this list.
	    /// </summary>
	    private List<OrgInRoleEdit> _orgs;
	    /// <summary>
	    /// Banner text for tabs that have no tab-specific caption. It is set in SetFormMode and
	    /// then read again from lbCaption by the Load handler.
	    /// </summary>
	    private string _captionText;
	    /// <summary>
	    /// Minimum length of the binary strings in ConvertToPermissionDesc, equal to the twelve
	    /// global actions. Longer values are not cut, because PadLeft only adds characters.
	    /// </summary>
	    private const int MaxPermVectorLen = 12;

        /// <summary>
        /// Only stores the block; nothing is read from it until the Load event.
        /// </summary>
        public PermBlockEditForm(PermBlockEdit permBlock)
		{
			_permBlock = permBlock;
			InitializeComponent();
		}

	    private void PermBlockEditForm_Load(object sender, System.EventArgs e)
	    {
	        // LoadPermissions must run first so that the binding sources are filled before
	        // SetFormMode hides columns and picks the selected tab.
	        LoadPermissions();
			SetFormMode();
	        // For the three block types SetFormMode handles, this yields the text already set
	        // there; any other type keeps the designer's resource caption.
	        _captionText = lbCaption.Text;
	    }

	    private void SetFormMode()
	    {
	        // An Id of 0 is treated as a block that is being added, which only changes the window
	        // title.
	        Text = (_permBlock.Id == 0 ? "Добавление прав роли " : "Просмотр и редактирование прав роли ") + "\"" + _permBlock.RoleName + "\"";
	        tpOrgActions.Text = "Действия с организациями";

			// The hidden revoke columns pair with ConvertFromPermissionDesc saving M as -1 for
			// this type. Every action is therefore stored as either granted or not, never as
			// unset, so the uncheck buttons for the org and doc grids are hidden as well.
			if (_permBlock.BlockType == PermBlockType.GlobalRoot)
			{
				Text = "Права базовой роли для всех пользователей и ролей";
			    _captionText = lbCaption.Text = "Базовые права - права, предоставленные всем пользователям по умолчанию." + Environment.NewLine + "При определении прав каждого пользователя базовые права применяются первыми, имеют наименьший приоритет и используются как основа для наложения на них назначенных пользователю прав и ролей.";
                // Removing tpOrgs for GlobalRoot and UserRoot makes tpGlobalAction page 0, which
                // is also the selected page, so the banner added below lands on the visible tab.
                tabControl.TabPages.Remove(tpOrgs);
	            tabControl.SelectedTab = tpGlobalAction;
				// из общих прав, нельзя запрещать явно
                gvGlobal.Columns["revokeGlobalColumn"].Visible = false;

				// из прав на действия с организациями, нельзя запрещать явно
				gvOrg.Columns["revokeOrgColumn"].Visible = false;

				// из прав на действия с документами, нельзя запрещать явно
				gvPermMultiBlockActions.Columns["revokePermMultiBlockActionsColumn"].Visible = false;

				btnUncheckAllOrg.Visible = false;
				btnUncheckAllDoc.Visible = false;
			}
	        else if (_permBlock.BlockType == PermBlockType.UserRoot)
            {
                // скрываем иконку базовой роли
                pictureBox.Visible = false;
                _captionText = lbCaption.Text = "Данные права будут применяться ко всем «моим организациям».";
                tabControl.TabPages.Remove(tpOrgs);
                tabControl.SelectedTab = tpGlobalAction;
            }
			else if (_permBlock.BlockType == PermBlockType.OrgBlock)
			{
                // Org names for the role and this block, needed only to display the rows of
                // gcOrgs.
                _orgs = new SubjectFactory().FetchOrgsInRole(_permBlock.RoleId, _permBlock.Id);

                _captionText = lbCaption.Text = "Данные права будут применяться только к «моим организациям», выбранным на закладке \"Организации\".";
                pictureBox.Visible = false;
				tabControl.SelectedTab = tpOrgs;
				// OrgBlock opens on tpOrgs, which stays page 0 after the general-actions tab is
				// dropped.
				tabControl.TabPages.Remove(tpGlobalAction);

				bsOrgs.DataSource = _permBlock.PermObjects;
			}

            // Adds a banner only when the selected tab does not yet hold a UserControl, so no
            // second banner is stacked on it.
            if (tabControl.SelectedTab.GetAllControls<UserControl>().Count == 0)
            {
                var banner = new BannerTabControl(_captionText)
                {
                    Dock = DockStyle.Top
                };
                tabControl.TabPages[0].Controls.Add(banner);
            }
	    }

	    private void LoadPermissions()
	    {
			gvSelectedDocs.AutoGenerateColumns = false;
		    gvSelectedNomenc.AutoGenerateColumns = false;

            _docTypeInfoList = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();
            _nomencInfoList = new NomenclatureFactory().FetchNomenclatureList(new int[0]);

			// V1/M1 fill the twelve global actions and V2/M2 the two org actions. Each call builds
			// a fresh list, so bsGlobal and bsOrg never share items.
			List<PermissionDesc> lst = CreateGlobalPermissionDescs();
			ConvertToPermissionDesc(_permBlock.V1, _permBlock.M1, lst);
			bsGlobal.DataSource = lst;

			lst = CreateOrgPermissionDescs(); 
			ConvertToPermissionDesc(_permBlock.V2, _permBlock.M2, lst);
			bsOrg.DataSource = lst;

            // One three-item list serves every document rule; its contents belong to whichever
            // rule FocusedRowChanged loaded last.
            var lstDoc = CreateDocPermissionDescs();
			bsPermMultiBlockActions.DataSource = lstDoc;

			bsPermMultiBlock.DataSource = _permBlock.MultiBlocks;

		    // Loads the first rule's bits into the action list, or hides the rule panels when
		    // MultiBlocks is empty and Position is -1.
		    FocusedRowChanged();

            var lstNomenc = CreateNomencPermissionDescs();
            bsPermMultiBlockNomencActions.DataSource = lstNomenc;

            bsPermMultiBlockNomenc.DataSource = _permBlock.MultiBlocksNomenc;

            // Same as for document rules, but over MultiBlocksNomenc and the nomenclature panels.
            FocusedNomencRowChanged();
        }

		/// <summary>
		/// The list order fixes the bit positions: item 0 maps to bit 0 of a rule's V and M, and
		/// item 2 maps to bit 2.
		/// </summary>
		public static List<PermissionDesc> CreateDocPermissionDescs()
		{
			var lstDoc = new List<PermissionDesc>
			{
               new PermissionDesc { Description = "Видеть документы" },
               new PermissionDesc { Description = "Редактировать карточки и просматривать документы" },
			   new PermissionDesc { Description = "Удалять документы" }
            };
			return lstDoc;
		}

        public static List<PermissionDesc> CreateNomencPermissionDescs()
        {
            var lstDoc = new List<PermissionDesc>
            {
                new PermissionDesc { Description = "Видеть разделы номенклатуры дел и документы в них" },
                new PermissionDesc { Description = "Редактировать документы" },
                new PermissionDesc { Description = "Удалять документы" }
            };
            return lstDoc;
        }

        /// <summary>
        /// Two items, mapped to bits 0 and 1 of V2 and M2.
        /// </summary>
        private static List<PermissionDesc> CreateOrgPermissionDescs()
		{
			return new List<PermissionDesc>
			           	{
			           		new PermissionDesc {Description = "Видеть «мою организацию» в главном дереве"},
			           		new PermissionDesc {Description = "Редактировать свойства «моей организации»"}
			           	};
		}

		/// <summary>
		/// Twelve items, the same count as MaxPermVectorLen; item i maps to bit i of V1 and M1, so
		/// reordering this list reinterprets stored values.
		/// </summary>
		private static List<PermissionDesc> CreateGlobalPermissionDescs()
		{
			return new List<PermissionDesc>
			           	{
			           		new PermissionDesc {Description = "добавлять, удалять организации"},
			           		new PermissionDesc {Description = "добавлять, удалять сертификаты ЭП для входа в сервисы ЭДО"},
			           		new PermissionDesc {Description = "получать документы из Диадок"},
			           		new PermissionDesc {Description = "отправлять документы через Диадок"},
                            new PermissionDesc {Description = "получать документы из СБИС"},
                            new PermissionDesc {Description = "отправлять документы через СБИС"},
                            new PermissionDesc {Description = "загружать документы с диска"},
			           		new PermissionDesc {Description = "подписывать документы с помощью ЭЦП"},
			           		new PermissionDesc {Description = "работать с номенклатурой дел"},
                            new PermissionDesc {Description = "обращаться в КриптоПро Архив для обогащения эл. подписей до CAdES-A"},
                            new PermissionDesc {Description = "просмотр содержимого папки \"Прочие документы\""},
                            new PermissionDesc {Description = "разносить документы по разделам номенклатуры"}
			           	};
		}

		/// <summary>
		/// Unpacks a value/mask pair into the items of the list. Example: v=5 and m=7 give reversed
		/// bits v "101…" and m "111…", so item 0 is granted, item 1 is revoked and item 2 is
		/// granted. With m=5 instead, item 1 has a clear mask bit and is left with both flags
		/// false.
		/// </summary>
		private void ConvertToPermissionDesc(int v, int m, List<PermissionDesc> to)
		{
            // Reversing the string makes index i hold bit i, because Convert.ToString puts the
            // highest bit first; the padding guarantees at least twelve indexable characters.
            char[] v1Bits = Convert.ToString(v, 2).PadLeft(MaxPermVectorLen, '0').ToCharArray().Reverse().ToArray();
            char[] m1Bits = Convert.ToString(m, 2).PadLeft(MaxPermVectorLen, '0').ToCharArray().Reverse().ToArray();

		    // Items past the shorter string, or past the list length, are left untouched.
		    int maxIndex = Convert.ToInt32(Math.Min(Math.Min(v1Bits.Length, m1Bits.Length), to.Count));

		    for (int i = 0; i < maxIndex; i++)
		    {
		        // A clear mask bit means the action is neither granted nor revoked.
		        if (m1Bits[i] == '0')
		        {
		            to[i].Grant = to[i].Revoke = false;
		            continue;
		        }
		        // With the mask bit set, the value bit alone chooses grant (1) or revoke (0), so
		        // exactly one flag ends up true.
		        to[i].Grant = v1Bits[i] == '1';
		        to[i].Revoke = v1Bits[i] == '0';
		    }
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (_permBlock != null)
			{
                if (_permBlock.BlockType == PermBlockType.GlobalRoot)
			    {
			        // Answering No returns with the dialog still open and nothing written to the
			        // block.
			        if (MessageBox.Show("Базовые права влияют на права всех пользователей и ролей.\nСохранять внесенные изменения?", "Редактирование прав", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==  DialogResult.No)
			            return;
			    }

                int v, m;
			    // Only the two flat lists are packed here; the document and nomenclature rules
			    // already received their V/M on every edit.
			    ConvertFromPermissionDesc((List<PermissionDesc>)bsGlobal.DataSource, out v, out m);
				_permBlock.V1 = v;
				_permBlock.M1 = m;

				ConvertFromPermissionDesc((List<PermissionDesc>) bsOrg.DataSource, out v, out m);
				_permBlock.V2 = v;
				_permBlock.M2 = m;

				// Setting DialogResult closes the modal form with OK.
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Packs the flags back into numbers, with item i becoming bit i. Example: [Grant, Revoke,
		/// neither] is reversed to [neither, Revoke, Grant], giving mBits "011" → m=3 and vBits
		/// "001" → v=1.
		/// </summary>
		private void ConvertFromPermissionDesc(List<PermissionDesc> from, out int v, out int m)
		{
            StringBuilder vBits = new StringBuilder();
            StringBuilder mBits = new StringBuilder();

			// Reversing puts the last item first in the string, so it becomes the highest bit,
			// mirroring ConvertToPermissionDesc.
			var pdArray = from.ToArray().Reverse().ToArray();
            for (int i = 0; i < pdArray.Length; i++)
			{
			    // An item with both flags checked gets mask 1 and value 1, so it reads back as
			    // granted only.
			    mBits.Append(!pdArray[i].Grant && !pdArray[i].Revoke ? "0" : "1");
                vBits.Append(pdArray[i].Grant ? "1": "0");
			}

		    v = Convert.ToInt32(vBits.ToString(), 2);

			// For GlobalRoot the mask is -1, with all bits set, whatever the flags are. This also
			// applies to rule V/M written through RefreshUpdateDataSource and
			// RefreshUpdateNomencDataSource.
			if (_permBlock.BlockType == PermBlockType.GlobalRoot)
			{
			    m = -1;
			    return;
			}

		    m = Convert.ToInt32(mBits.ToString(), 2);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void btnGrantAllOrg_Click(object sender, System.EventArgs e)
		{
			GrantAll(bsOrg);
		}
	    /// <summary>
	    /// Sets every item of the bound list, whose DataSource must be a
	    /// List&lt;PermissionDesc&gt;. ResetBindings is needed because the items change outside the
	    /// grid, and without it the check boxes would not repaint.
	    /// </summary>
	    private void GrantAll(BindingSource bs)
	    {
	        if (bs == null)
	            return;
	        foreach (PermissionDesc pd in (List<PermissionDesc>) bs.DataSource)
	        {
	            pd.Grant = true;
	            pd.Revoke = false;
	        }
	        bs.ResetBindings(false);
	    }

	    private void btnRevokeAllOrg_Click(object sender, EventArgs e)
	    {
			RevokeAll(bsOrg);
	    }

	    /// <summary>
	    /// Same pattern as GrantAll, leaving every action revoked.
	    /// </summary>
	    private void RevokeAll(BindingSource bs)
	    {
	        if (bs == null)
	            return;
	        foreach (PermissionDesc pd in (List<PermissionDesc>) bs.DataSource)
	        {
	            pd.Grant = false;
	            pd.Revoke = true;
	        }
	        bs.ResetBindings(false);
	    }

	    private void btnUncheckAllOrg_Click(object sender, EventArgs e)
	    {
	        UncheckAll(bsOrg);
	    }

	    /// <summary>
	    /// Same pattern as GrantAll, clearing both flags so every mask bit packs to 0.
	    /// </summary>
	    private void UncheckAll(BindingSource bs)
	    {
	        if (bs == null)
	            return;
	        foreach (PermissionDesc pd in (List<PermissionDesc>) bs.DataSource)
	        {
	            pd.Grant = false;
	            pd.Revoke = false;
	        }
	        bs.ResetBindings(false);
	    }

		/// <summary>
		/// A click on a rule reloads the shared action list from that rule and updates the up/down
		/// buttons for its new position.
		/// </summary>
		private void gvPermMultiBlock_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			FocusedRowChanged();
			RefreshOrderNumButtons();
		}

		/// <summary>
		/// Shows the action panels for the current document rule, or hides them when there is no
		/// current rule.
		/// </summary>
		private void FocusedRowChanged()
		{
			if (bsPermMultiBlock.Position < 0)
			{
				lbSelectedDocTypes.Visible = false;
				gvSelectedDocs.Visible = false;
				gcDocTypeActions.Visible = false;
				return;
			}

			List<PermissionDesc> permissionDescs = (List<PermissionDesc>) bsPermMultiBlockActions.DataSource;
			PermMultiBlockEdit pmd = (PermMultiBlockEdit) bsPermMultiBlock.Current;
            // Overwrites the shared list in place with the selected rule's bits. Edits from
            // earlier rules survive only because they were already written back by
            // RefreshUpdateDataSource.
            ConvertToPermissionDesc(pmd.V, pmd.M, permissionDescs);
			bsPermMultiBlockActions.DataSource = permissionDescs;

		    // The selected-types grid shows the document types of this rule only.
		    bsPermDocTypeEdit.DataSource = pmd.PermDocTypes;

            bsPermMultiBlockActions.ResetBindings(false);

			gcDocTypeActions.Visible = true;
		    // All hides the type list. List and AllExceptList show it, each with its own label
		    // text. Any other value throws.
		    switch ((PermDocAreaType) pmd.DocAreaType)
		    {
                case PermDocAreaType.All:
		            lbSelectedDocTypes.Visible = false;
					gvSelectedDocs.Visible = false;
		            break;
                case PermDocAreaType.List:
					lbSelectedDocTypes.Text = "Выбранные права распространяются на следующие типы документов:";
					lbSelectedDocTypes.Visible = true;
					gvSelectedDocs.Visible = true;
		            break;
                case PermDocAreaType.AllExceptList:
					lbSelectedDocTypes.Text = "Выбранные права распространяются на все типы документов кроме:";
					lbSelectedDocTypes.Visible = true;
					gvSelectedDocs.Visible = true;
		            break;
                default:
		            throw new ArgumentOutOfRangeException();
		    }
		}

        private void FocusedNomencRowChanged()
        {
            if (bsPermMultiBlockNomenc.Position < 0)
            {
                lbSelectedNomenc.Visible = false;
                gvSelectedNomenc.Visible = false;
                gcNomencActions.Visible = false;
                return;
            }

            List<PermissionDesc> permissionDescs = (List<PermissionDesc>)bsPermMultiBlockNomencActions.DataSource;
            PermMultiBlockEditNomenc pmd = (PermMultiBlockEditNomenc)bsPermMultiBlockNomenc.Current;
            ConvertToPermissionDesc(pmd.V, pmd.M, permissionDescs);
            bsPermMultiBlockNomencActions.DataSource = permissionDescs;

            bsPermNomencEdit.DataSource = pmd.PermNomencs;

            bsPermMultiBlockNomencActions.ResetBindings(false);

            gcNomencActions.Visible = true;
            switch ((PermNomencAreaType)pmd.NomencAreaType)
            {
                case PermNomencAreaType.All:
                    lbSelectedNomenc.Visible = false;
                    gvSelectedNomenc.Visible = false;
                    break;
                case PermNomencAreaType.List:
                    lbSelectedNomenc.Text = "Выбранные права распространяются на следующие разделы номенклатуры дел:";
                    lbSelectedNomenc.Visible = true;
                    gvSelectedNomenc.Visible = true;
                    break;
                case PermNomencAreaType.AllExceptList:
                    lbSelectedNomenc.Text = "Выбранные права распространяются на все разделы номенклатуры дел кроме:";
                    lbSelectedNomenc.Visible = true;
                    gvSelectedNomenc.Visible = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

		private void btnGrantAllDoc_Click(object sender, EventArgs e)
		{
			GrantAll(bsPermMultiBlockActions);
		    RefreshUpdateDataSource();
		}

	    /// <summary>
	    /// Writes the shared action list into the current rule. It must follow every change to that
	    /// list, or the change is lost when another rule is selected and FocusedRowChanged
	    /// overwrites the list.
	    /// </summary>
	    private void RefreshUpdateDataSource()
	    {
	        PermMultiBlockEdit pmd = (PermMultiBlockEdit) bsPermMultiBlock.Current;
	        int v1, m1;
	        ConvertFromPermissionDesc((List<PermissionDesc>) bsPermMultiBlockActions.DataSource, out v1, out m1);
	        pmd.V = v1;
	        pmd.M = m1;
	    }

        /// <summary>
        /// Nomenclature counterpart of RefreshUpdateDataSource, writing into the current
        /// MultiBlocksNomenc rule.
        /// </summary>
        private void RefreshUpdateNomencDataSource()
        {
            PermMultiBlockEditNomenc pmd = (PermMultiBlockEditNomenc)bsPermMultiBlockNomenc.Current;
            int v1, m1;
            ConvertFromPermissionDesc((List<PermissionDesc>)bsPermMultiBlockNomencActions.DataSource, out v1, out m1);
            pmd.V = v1;
            pmd.M = m1;
        }

        private void btnRevokeAllDoc_Click(object sender, EventArgs e)
		{
			RevokeAll(bsPermMultiBlockActions);
		    RefreshUpdateDataSource();
		}

		private void btnUncheckAllDoc_Click(object sender, EventArgs e)
		{
			UncheckAll(bsPermMultiBlockActions);
            RefreshUpdateDataSource();
        }

		private void btnAddPermDocType_Click(object sender, EventArgs e)
		{
		    // The new rule is List if some rule already covers All, otherwise All. Its OrderNum is
		    // one above the highest, so existing OrderNums 1 and 3 give 4, and an empty list gives
		    // 1.
		    PermMultiBlockEdit pmbe = new PermMultiBlockFactory(null).Create(_permBlock.MultiBlocks.Any(p => p.DocAreaType == PermDocAreaType.All) ? PermDocAreaType.List : PermDocAreaType.All, _permBlock.MultiBlocks.Count == 0 ? 1 : _permBlock.MultiBlocks.Max(p => p.OrderNum) + 1, _permBlock.Id, _permBlock.BlockType);
		    PermDocTypeForm dlg = new PermDocTypeForm(pmbe);
		    if (dlg.ShowDialog() == DialogResult.OK)
		    {
		        // The rule is added only on OK. The descending sort puts its highest OrderNum at
		        // row 0, which MoveFirst then selects.
		        _permBlock.MultiBlocks.Add(pmbe);
                _permBlock.MultiBlocks.Sort(ComparisonFunc);
                bsPermMultiBlock.ResetBindings(false);
		        bsPermMultiBlock.MoveFirst();
		    }

		    gvPermMultiBlock.Focus();
		    // Runs after a cancel as well, so the panels always match the current row.
		    FocusedRowChanged();
		}

		private void gvSelectedDocs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// DisplayText has no DataPropertyName, so its text comes only from here.
			if (gvSelectedDocs.Columns[e.ColumnIndex].Name == "DisplayText")
			{
				try
				{
					var drv = gvSelectedDocs.Rows[e.RowIndex].DataBoundItem as PermDocTypeEdit;
					if (drv == null)
						return;
					// First throws when the DocTypeId is not in _docTypeInfoList; the catch then
					// leaves the cell's default value.
					e.Value = _docTypeInfoList.First(dt => dt.Id == drv.DocTypeId).Name;
				}
				catch
				{
				}
			}
		}

		private void btnEditPermDocType_Click(object sender, EventArgs e)
		{
			if (bsPermMultiBlock.Position >= 0)
			{
				var pmbe = bsPermMultiBlock.Current as PermMultiBlockEdit;
				if (pmbe != null)
				{
					// The dialog result is not checked; the selected-types grid is refreshed
					// whichever way the dialog closes.
					PermDocTypeForm dlg = new PermDocTypeForm(pmbe);
					dlg.ShowDialog(this);
					bsPermDocTypeEdit.ResetBindings(false);
				}
			}
		}

		private void btnDeletePermDocType_Click(object sender, EventArgs e)
		{
			if (bsPermMultiBlock.Position >= 0)
			{
				var pmbe = bsPermMultiBlock.Current as PermMultiBlockEdit;
				if (pmbe != null)
				{
				    // The rule is removed only after the user confirms.
				    if (
				        MessageBox.Show("Удалить указанное правило?", "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
				        DialogResult.No)
				        return;

					_permBlock.MultiBlocks.Remove(pmbe);
					bsPermMultiBlock.ResetBindings(false);

					// Refreshes the panels for whatever row becomes current, hiding them if the
					// last rule was removed.
					FocusedRowChanged();
				}
			}
		}

		private void btnIncOrderNum_Click(object sender, EventArgs e)
		{
            if (gvPermMultiBlock.CurrentCell == null)
                return;

		    // Row 0 holds the highest OrderNum and cannot move up. Example: rows with OrderNums
		    // [5, 3] and row 1 selected; the swap gives the selected rule 5, and after sorting it
		    // sits at row 0.
		    if (gvPermMultiBlock.CurrentCell.RowIndex > 0)
			{
				var currentBlock = gvPermMultiBlock.Rows[gvPermMultiBlock.CurrentCell.RowIndex - 1].DataBoundItem as PermMultiBlockEdit;
				var selectedBlock = gvPermMultiBlock.Rows[gvPermMultiBlock.CurrentCell.RowIndex].DataBoundItem as PermMultiBlockEdit;

				var tmp = currentBlock.OrderNum;

				currentBlock.OrderNum = selectedBlock.OrderNum;
				selectedBlock.OrderNum = tmp;

				_permBlock.MultiBlocks.Sort(ComparisonFunc);
				bsPermMultiBlock.ResetBindings(false);

                // Moves the current cell so that the selection follows the moved rule.
                gvPermMultiBlock.CurrentCell = gvPermMultiBlock[0, gvPermMultiBlock.CurrentCell.RowIndex - 1];

				RefreshOrderNumButtons();
			}
		}

		/// <summary>
		/// Sorts in descending order by OrderNum, so the highest OrderNum is shown first.
		/// </summary>
		private int ComparisonFunc(PermMultiBlockEdit x, PermMultiBlockEdit y)
		{
			return y.OrderNum.CompareTo(x.OrderNum);
		}

        private int ComparisonFuncNomenc(PermMultiBlockEditNomenc x, PermMultiBlockEditNomenc y)
        {
            return y.OrderNum.CompareTo(x.OrderNum);
        }

        private void btnDecOrderNum_Click(object sender, EventArgs e)
		{
            if (gvPermMultiBlock.CurrentCell == null)
                return;

            int ind = gvPermMultiBlock.CurrentCell.RowIndex;
		    // The bottom row cannot move down, because no row lies below it to swap with.
		    if (ind < 0 || ind >= gvPermMultiBlock.RowCount - 1)
                return;

		    // Swaps OrderNum with the row below, then re-sorts so the rows follow the new numbers.
		    var currentBlock = gvPermMultiBlock.Rows[gvPermMultiBlock.CurrentCell.RowIndex + 1].DataBoundItem as PermMultiBlockEdit;
			var selectedBlock = gvPermMultiBlock.Rows[gvPermMultiBlock.CurrentCell.RowIndex].DataBoundItem as PermMultiBlockEdit;

			var tmp = currentBlock.OrderNum;

			currentBlock.OrderNum = selectedBlock.OrderNum;
			selectedBlock.OrderNum = tmp;

			_permBlock.MultiBlocks.Sort(ComparisonFunc);
			bsPermMultiBlock.ResetBindings(false);

            gvPermMultiBlock.CurrentCell = gvPermMultiBlock[0, gvPermMultiBlock.CurrentCell.RowIndex + 1];

			RefreshOrderNumButtons();
		}

	    private void RefreshOrderNumButtons()
	    {
	        if (bsPermMultiBlock.Position >= 0)
	        {
	            var permissionMakeupRow = bsPermMultiBlock.Current as PermMultiBlockEdit;
	            if (permissionMakeupRow != null)
	            {
	                // Up is disabled on the top row and down on the bottom row. This is refreshed
	                // after a move or a click on a rule.
	                int index = bsPermMultiBlock.IndexOf(permissionMakeupRow);
	                btnIncOrderNum.Enabled = index > 0;
	                btnDecOrderNum.Enabled = index < bsPermMultiBlock.Count - 1;
	                return;
	            }
            }
            btnIncOrderNum.Enabled = false;
            btnDecOrderNum.Enabled = false;
        }

	    private void RefreshNomencOrderNumButtons()
	    {
	        if (bsPermMultiBlockNomenc.Position >= 0)
	        {
	            var permissionMakeupRow = bsPermMultiBlockNomenc.Current as PermMultiBlockEditNomenc;
	            if (permissionMakeupRow != null)
	            {
	                int index = bsPermMultiBlockNomenc.IndexOf(permissionMakeupRow);
	                btnIncOrderNumNomenc.Enabled = index > 0;
	                btnDecOrderNumNomenc.Enabled = index < bsPermMultiBlockNomenc.Count - 1;
	                return;
	            }
	        }
	        btnIncOrderNumNomenc.Enabled = false;
	        btnDecOrderNumNomenc.Enabled = false;
	    }

        private void gvGlobal_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// EndEdit commits a check-box click at once; otherwise the bound Grant/Revoke would
			// change only when the cell is left.
			if (gvGlobal.CurrentCell is DataGridViewCheckBoxCell)
				gvGlobal.EndEdit();
		}

		private void gvOrg_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (gvOrg.CurrentCell is DataGridViewCheckBoxCell)
				gvOrg.EndEdit();
		}

		private void gvPermMultiBlockActions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (gvPermMultiBlockActions.CurrentCell is DataGridViewCheckBoxCell)
			{
				// The commit must come before the write-back, so the rule gets the flag state that
				// includes this click.
				gvPermMultiBlockActions.EndEdit();
                RefreshUpdateDataSource();
			}
		}

		private void gcOrgs_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

	    /// <summary>
	    /// Sets e.Value for whichever column is being formatted; only colNameOrgs is visible and
	    /// unbound, so the org name shows there.
	    /// </summary>
	    private void gcOrgs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
	    {
	        if (e.RowIndex < 0 || e.RowIndex >= gcOrgs.Rows.Count)
	            return;
	        var obj = gcOrgs.Rows[e.RowIndex].DataBoundItem as PermObjectEdit;
	        if (obj == null)
	            return;

	        // When no org in _orgs matches ObjectId, the cell keeps its default value.
	        var org = _orgs.FirstOrDefault(t => t.Id == obj.ObjectId);

	        if (org != null)
	        {
	            e.Value = org.Name;
	        }
	    }

		private void btnOrgListEdit_Click(object sender, EventArgs e)
		{
		    // The org list is refreshed only when the selection dialog returns OK.
		    if (!SelectOrgs(_permBlock))
		        return;

		    bsOrgs.ResetBindings(false);
		}

	    /// <summary>
	    /// Returns true only when the dialog closes with OK.
	    /// </summary>
	    private bool SelectOrgs(PermBlockEdit obj)
	    {
	        var dlg = new SelectOrgsDialog(obj);
	        var res = dlg.ShowDialog(this);
	        if (res != DialogResult.OK)
	            return false;

	        return true;
	    }

	    private void btnAddPermNomenc_Click(object sender, EventArgs e)
	    {
	        // Same rule as btnAddPermDocType: the area type is List if an All rule exists,
	        // otherwise All, and the OrderNum is the highest plus one, or 1 for an empty list.
	        PermMultiBlockEditNomenc pmbe = new PermMultiBlockFactory(null).CreateNomec(_permBlock.MultiBlocksNomenc.Any(p => p.NomencAreaType == PermNomencAreaType.All) ? PermNomencAreaType.List : PermNomencAreaType.All, _permBlock.MultiBlocksNomenc.Count == 0 ? 1 : _permBlock.MultiBlocksNomenc.Max(p => p.OrderNum) + 1, _permBlock.Id, _permBlock.BlockType);
	        PermNomencForm dlg = new PermNomencForm(pmbe);
	        if (dlg.ShowDialog() == DialogResult.OK)
	        {
	            _permBlock.MultiBlocksNomenc.Add(pmbe);
	            _permBlock.MultiBlocksNomenc.Sort(ComparisonFuncNomenc);
	            bsPermMultiBlockNomenc.ResetBindings(false);
	            bsPermMultiBlockNomenc.MoveFirst();
	        }

	        gvPermNomencMultiBlock.Focus();
	        FocusedNomencRowChanged();
	    }

        private void btnEditPermNomenc_Click(object sender, EventArgs e)
        {
            if (bsPermMultiBlockNomenc.Position >= 0)
            {
                var pmbe = bsPermMultiBlockNomenc.Current as PermMultiBlockEditNomenc;
                if (pmbe != null)
                {
                    PermNomencForm dlg = new PermNomencForm(pmbe);
                    dlg.ShowDialog(this);
                    // The dialog result is not checked; the selected-sections grid is refreshed
                    // either way.
                    bsPermNomencEdit.ResetBindings(false);
                }
            }
        }

        private void gvSelectedNomenc_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (gvSelectedNomenc.Columns[e.ColumnIndex].Name == "DisplayTextNomenc")
            {

                var drv = gvSelectedNomenc.Rows[e.RowIndex].DataBoundItem as PermNomencEdit;
                if (drv == null)
                    return;

                // When IsOneMyorg is true the org name is left out. Example output: "Year; Index;
                // Name" instead of "Year; OrgName; Index; Name".
                var isMyorg = SubjectFactory.IsOneMyorg();
                var nmcInfo = _nomencInfoList.First(dt => dt.Id == drv.NomencId);
                e.Value = $"{nmcInfo.Year}; {(isMyorg ? string.Empty : nmcInfo.DisplayOrgName + "; ")}{nmcInfo.IndexNmc}; {nmcInfo.Name}";
            }
        }

        private void gvPermNomencMultiBlock_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reloads the shared nomenclature action list from the clicked rule.
            FocusedNomencRowChanged();
        }

        private void btnDeletePermNomenc_Click(object sender, EventArgs e)
        {
            if (bsPermMultiBlockNomenc.Position >= 0)
            {
                var pmbe = bsPermMultiBlockNomenc.Current as PermMultiBlockEditNomenc;
                if (pmbe != null)
                {
                    if (
                        MessageBox.Show("Удалить указанное правило?", "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.No)
                        return;

                    // The rule is removed only after the user confirms.
                    _permBlock.MultiBlocksNomenc.Remove(pmbe);
                    bsPermMultiBlockNomenc.ResetBindings(false);

                    FocusedNomencRowChanged();
                }
            }
        }

        private void btnIncOrderNumNomenc_Click(object sender, EventArgs e)
        {
            if (gvPermNomencMultiBlock.CurrentCell == null)
                return;

            // Mirrors btnIncOrderNum_Click for nomenclature rules, sorting with
            // ComparisonFuncNomenc.
            if (gvPermNomencMultiBlock.CurrentCell.RowIndex > 0)
            {
                var currentBlock = gvPermNomencMultiBlock.Rows[gvPermNomencMultiBlock.CurrentCell.RowIndex - 1].DataBoundItem as PermMultiBlockEditNomenc;
                var selectedBlock = gvPermNomencMultiBlock.Rows[gvPermNomencMultiBlock.CurrentCell.RowIndex].DataBoundItem as PermMultiBlockEditNomenc;

                var tmp = currentBlock.OrderNum;

                currentBlock.OrderNum = selectedBlock.OrderNum;
                selectedBlock.OrderNum = tmp;

                _permBlock.MultiBlocksNomenc.Sort(ComparisonFuncNomenc);
                bsPermMultiBlockNomenc.ResetBindings(false);

                gvPermNomencMultiBlock.CurrentCell = gvPermNomencMultiBlock[0, gvPermNomencMultiBlock.CurrentCell.RowIndex - 1];

                RefreshNomencOrderNumButtons();
            }
        }

        private void btnDecOrderNumNomenc_Click(object sender, EventArgs e)
        {
            if (gvPermNomencMultiBlock.CurrentCell == null)
                return;

            int ind = gvPermNomencMultiBlock.CurrentCell.RowIndex;
            // Mirrors the bottom-row guard of btnDecOrderNum_Click.
            if (ind < 0 || ind >= gvPermNomencMultiBlock.RowCount - 1)
                return;

            var currentBlock = gvPermNomencMultiBlock.Rows[gvPermNomencMultiBlock.CurrentCell.RowIndex + 1].DataBoundItem as PermMultiBlockEditNomenc;
            var selectedBlock = gvPermNomencMultiBlock.Rows[gvPermNomencMultiBlock.CurrentCell.RowIndex].DataBoundItem as PermMultiBlockEditNomenc;

            var tmp = currentBlock.OrderNum;

            currentBlock.OrderNum = selectedBlock.OrderNum;
            selectedBlock.OrderNum = tmp;

            _permBlock.MultiBlocksNomenc.Sort(ComparisonFuncNomenc);
            bsPermMultiBlockNomenc.ResetBindings(false);

            gvPermNomencMultiBlock.CurrentCell = gvPermNomencMultiBlock[0, gvPermNomencMultiBlock.CurrentCell.RowIndex + 1];

            RefreshNomencOrderNumButtons();
        }

        private void btnGrantAllNomenc_Click(object sender, EventArgs e)
        {
            // Each bulk button writes the shared list back into the current nomenclature rule
            // right away.
            GrantAll(bsPermMultiBlockNomencActions);
            RefreshUpdateNomencDataSource();
        }

        private void btnRevokeAllNomenc_Click(object sender, EventArgs e)
        {
            RevokeAll(bsPermMultiBlockNomencActions);
            RefreshUpdateNomencDataSource();
        }

        private void btnUncheckAllNomenc_Click(object sender, EventArgs e)
        {
            UncheckAll(bsPermMultiBlockNomencActions);
            RefreshUpdateNomencDataSource();
        }

        private void gvPermNomencMultiBlockActions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (gvPermNomencMultiBlockActions.CurrentCell is DataGridViewCheckBoxCell)
            {
                // Commits the click first, then writes the list into the current nomenclature
                // rule.
                gvPermNomencMultiBlockActions.EndEdit();
                RefreshUpdateNomencDataSource();
            }
        }

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			var caption = string.Empty;
            // Removes earlier banners from the newly selected tab only; banners on other tabs stay
            // where they are.
            tabControl.SelectedTab.GetAllControls<UserControl>().ForEach(fe => tabControl.SelectedTab.Controls.Remove(fe));

            // For GlobalRoot, the new tab is left without a banner once the removal is done.
            if (_permBlock.BlockType == PermBlockType.GlobalRoot)
		    {
                return;
		    }

			if (tabControl.SelectedTab == tpDocActions)
		    {
                // The document and nomenclature tabs get captions that depend on the block type:
                // UserRoot covers all of one's own organization, and any other type points to the
                // Organizations tab.
                caption = _permBlock.BlockType == PermBlockType.UserRoot
                    ? "Данные права будут применяться ко всем документам «моей организации» выбранных типов."
                    : "Данные права будут применяться только к документам «моих организаций», выбранных на закладке \"Организации\".";
			}
			else if (tabControl.SelectedTab == tpNomencAction)
			{
			    caption = _permBlock.BlockType == PermBlockType.UserRoot
			        ? "Данные права будут применяться ко всем документам «моей организации» выбранных разделов номенклатуры дел."
			        : "Данные права будут применяться только к разделам номенклатур «моих организаций», выбранных на закладке \"Организации\".";
			}
			else
			{
				// Any other tab gets _captionText, or an empty string if that is empty.
				caption = !string.IsNullOrEmpty(_captionText) ? _captionText : caption;
			}
			var banner = new BannerTabControl(caption)
			{
				Dock = DockStyle.Top
			};
            tabControl.SelectedTab.Controls.Add(banner);
        }
	}
}
