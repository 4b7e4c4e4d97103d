/*
 * Drives the right-click menu and file actions of the document form's file grid. The menu is built
 * from the clicked row: signature files get verification entries, while other files get open,
 * export and, for main documents, archive entries picked by whether the document is already linked
 * in the archive. The handlers read the selected row from mediaListBindingSource and save changes
 * through a new MediaFactory. Most then call UpdateMediaGrid to reload the grid. They also share
 * KiasFlowId, KiasRow and mediaList. Signature files are recognised by a ContentType listed in
 * Constants.DigSignatureExtention and are matched to documents by name or by
 * SignFilesHelper.SignMatch.
 */
using Diadoc.Api.Proto;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using GostCryptography.Pkcs;
using NLog;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.PdfStamper;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms;
using QuasaNex.Forms.Other.EditForms;
using QuasaNex.Upload;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.DossierForms
{
	public partial class KiasDocForm : Form
	{
		//Обработка контекстного меню
		private void dataGridViewFiles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A negative RowIndex is the column header row, so header clicks and non-grid senders
			// get no menu.
			var dg = sender as DataGridView;
			if (dg == null || e.RowIndex < 0) return;

			// The selected indices are captured before the single-row branch changes the
			// selection, so a multi-row selection is still known at this point.
			var selrows = (from DataGridViewRow s in dg.SelectedRows select s.Index).ToArray();
			if (e.Button == MouseButtons.Right)
			{
				var cms = new ContextMenuStrip();
				// The bulk menu appears only when more than one row is selected and the click
				// lands on one of them. A right-click outside the selection falls to the
				// single-row branch, which moves the selection to the clicked row.
				if (selrows.Count() > 1 && selrows.Contains(e.RowIndex))
				{
					cms.Items.Add("Выгрузить файлы на диск", null, UploadToDiskHandler);
				}
				else if (dg.CurrentRow != null)
				{
					if (e.RowIndex != -1)
					{
						DataGridViewRow drow = dg.Rows[e.RowIndex];
						// A click on the row header has ColumnIndex -1, so column 1 is used
						// instead. Setting CurrentCell moves CurrentRow to the clicked row, and
						// the code below reads the bound item from CurrentRow.
						dg.CurrentCell = drow.Cells[e.ColumnIndex == -1 ? 1 : e.ColumnIndex];
						drow.Selected = true;
						dg.Focus();
					}

					#region Отображение меню

					// This item is created for every row but is added only in the non-signature
					// branch.
					ToolStripMenuItem upload = new ToolStripMenuItem("Выгрузить файл на диск", null, UploadToDiskHandler);

					MediaRow dataBoundItem = dg.CurrentRow.DataBoundItem as MediaRow;
					if (dataBoundItem != null)
					{
						// ContentType is stored with a leading dot, so it is trimmed before the
						// lookup; for example ".sgn" is looked up as "sgn".
						if (Constants.DigSignatureExtention.Contains(dataBoundItem.ContentType.Trim('.')))
						{
							cms.Items.Add("-");
							ToolStripMenuItem itemSignInfo = new ToolStripMenuItem("Сведения об электронной подписи");
							itemSignInfo.Click += VerifSignClick;
							cms.Items.AddRange(new ToolStripItem[] { itemSignInfo });

							// For a signature row, the enriched-signature entry needs three
							// things: a matched document, that document marked as the main
							// document, and archive media stored under the document's archive id.
							var ffs = GetFileMatchedForSign(dataBoundItem, (MediaList)mediaListBindingSource.DataSource);
							if (ffs != null && ffs.DocRoot)
							{
								var cpf = new CryptoProArchFactory();
								var signGuidId = cpf.GetCryptoProIdFromDb(KiasFlowId, ffs.Id);
								if (cpf.IsExistCpArchMedia(signGuidId))
								{
									ToolStripMenuItem itemSignInfoMenuItem = new ToolStripMenuItem("Сведения об обогащенной электронной подписи");
									itemSignInfoMenuItem.Click += VerifyEnrichedSignClick;
									cms.Items.AddRange(new ToolStripItem[] { itemSignInfoMenuItem });
								}
							}
						}
						else
						{
							cms.Items.Add("Открыть файл", null, MenuItemTwo_Click);

							cms.Items.Add(upload);


							// Archive entries are offered only for main documents. A Guid.Empty
							// archive id means the document is not linked yet, so the menu offers
							// sending or linking. A linked document gets history, download and
							// delete entries, plus export when archive media exists. The Visible
							// flag hides all of these when the archive setting is off, but the
							// separator is still added.
							if (dataBoundItem.DocRoot)
							{
								cms.Items.Add(new ToolStripSeparator());
								var cpArch = new CryptoProArchFactory();
								var docCpaId = cpArch.GetCryptoProIdFromDb(KiasFlowId, dataBoundItem.Id);
								if (docCpaId == Guid.Empty)
								{
									cms.Items.Add(new ToolStripMenuItem("Отправить в КриптоПро Архив", null, SendToCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
									cms.Items.Add(new ToolStripMenuItem("Связать документ в базе с документом в КриптоПро Архив", null, LinkCpArchiveDocHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
								}
								else
								{
									cms.Items.Add(new ToolStripMenuItem("Получить историю документа из КриптоПро Архив", null, GetDocHistoryFromCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
									cms.Items.Add(new ToolStripMenuItem("Загрузить в базу данных эл.подписи из КриптоПро Архив", null, DownloadToDbSignsFromCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
									if (cpArch.IsExistCpArchMedia(docCpaId))
									{
										cms.Items.Add(new ToolStripMenuItem("Выгрузить на диск документ и эл.подписи из КриптоПро Архив", null, ExportToDiskCpArchiveSignsHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
									}
									cms.Items.Add(new ToolStripMenuItem("Удалить подписи из КриптоПро Архив", null, DeleteSignsFromCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
								}
							}
						}
					}

					#endregion
				}
				// A menu with no items is not shown, for example when the bound item is not a
				// MediaRow.
				if (cms.Items.Count > 0)
					cms.Show(dg, dg.PointToClient(Cursor.Position));
			}
		}

		private void VerifyEnrichedSignClick(object sender, EventArgs e)
		{
			// The true argument selects the enriched-signature check; VerifSignClick passes false
			// for the plain one.
			VerifSign(true);
		}

		//Корректирует текстовую информацию о файле, что с ним можно сделать и чего нельзя
		private void MenuItemFileInfoCorrect_Click(object sender, EventArgs e)
		{
			// The Filetype text is saved through CustomFileInfo, and then the cell is updated in
			// place without reloading the grid.
			var selective = dataGridViewFiles.CurrentRow.DataBoundItem as MediaRow;
			if (selective == null) return;
			DataGridViewCell cell = dataGridViewFiles.CurrentRow.Cells["Filetype"];
			EditTextForm form = new EditTextForm("Информация о файле", cell.Value.ToString());
			if (form.ShowDialog() == DialogResult.OK)
			{
				new MediaFactory().CustomFileInfo(selective.Id, form.InText);
				dataGridViewFiles.CurrentRow.Cells["Filetype"].Value = form.InText;
			}
		}

		//Выгрузка файла/файлов в/на диск
		private void UploadToDiskHandler(object sender, EventArgs e)
		{
			var toUpload = from DataGridViewRow s in dataGridViewFiles.SelectedRows select s;
			// The selected rows are collected once, and each one is cast to MediaRow to get the
			// ids to export.
			var dataGridViewRows = toUpload as DataGridViewRow[] ?? toUpload.ToArray();
			if (toUpload == null) return;
			FolderBrowserDialog fbd = new FolderBrowserDialog
			{
				SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
				Description = @"Выбрать папку для выгрузки документов"
			};
			if (fbd.ShowDialog() != DialogResult.OK) return;
			string pth = fbd.SelectedPath;
			var up = new UploadFiles(pth, MediaFilter.None, false, false, false);
			var toUploadIds = dataGridViewRows.Select(s => ((MediaRow)s.DataBoundItem).Id).ToArray();
			var upload = up.UploadDocument(toUploadIds, KiasRow.DocNo, false);
			// A result of 0 is reported as nothing exported; any other value counts as success.
			if (upload == 0)
			{
				MessageBox.Show(this, @"Не было выгружено ни одного файла.
Более подробные сведения в протоколе работы программы.",
					@"Баланс-2: Архив ЭДО",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				if (MessageBox.Show(this, @"Выгрузка завершена. Перейти к папке с выгруженными файлами?", @"Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// A single exported row opens its subfolder up.CreatedFolder under the chosen
					// path. Several rows open the chosen folder itself.
					var folderToExport = dataGridViewRows.Count() == 1 ? Path.Combine(pth, up.CreatedFolder) : fbd.SelectedPath;
					Process.Start(@"explorer.exe", @"/expand, " + "\"" + folderToExport + "\"");
				}
			}

			// The chosen folder is saved for the next dialog, even when nothing was exported.
			LocalSettings.SetValue("DownloadFilesPath", fbd.SelectedPath);
		}

		//Присвоение или удаление статуса "Основной документ".
		private void MenuItemMarkMain_Click(object sender, EventArgs e)
		{
			var cRow = (MediaRow)mediaListBindingSource.Current;
			// The call passes the inverse of the current DocRoot, so the flag toggles. On success,
			// text is pulled from the file content by its ContentType and stored. This runs both
			// when marking and when unmarking.
			bool r = new MediaFactory().DocRootMark(cRow.Id, !cRow.DocRoot);
			if (r)
			{
				var itext = TextReader.InnerTextClass.GetInnerText(cRow.Stream, cRow.ContentType);
				if (!string.IsNullOrEmpty(itext))
					new MediaFactory().UpdateInnerText(cRow.Id, itext);
			}

			// The indicator shows the added-circle icon when any main document in mediaList has
			// non-empty inner text, and the cross icon otherwise.
			labelIsInnerText.Image = mediaList.Any(a => a.DocRoot && !string.IsNullOrEmpty(a.InnerText))
				? Properties.Resources.Added_circle_blue32x32
				: Properties.Resources.Circle_cross_blue32x32;
			labelIsInnerText.Refresh();
			UpdateMediaGrid();
		}

		//Удаление файла/файлов из базы
		private void MenuItemDeleteFile_Click(object sender, EventArgs e)
		{
			RemoveFiles();
		}

		//OCR извлечение текста из документа
		private void MenuItemOcr_Click(object sender, EventArgs e)
		{
			var simpleFile = (MediaRow)mediaListBindingSource.Current;
			System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Only an exact ".pdf" content type sets this flag for the OCR reader.
				var a = simpleFile.ContentType == ".pdf";

				string r = new TextReader.PdfImageText(simpleFile.Stream).RereadByOcr(a);
				System.Windows.Forms.Cursor.Current = oldCursor;
				// Recognised text is saved, and it is shown in FileInfoForm only if
				// UpdateInnerText reports success.
				if (!string.IsNullOrEmpty(r))
				{
					var mf = new MediaFactory().UpdateInnerText(simpleFile.Id, r);
					if (mf)
					{
						simpleFile.InnerText = r;
						var m = new FileInfoForm(simpleFile);
						m.ShowDialog();
					}
				}
				else
				{
					MessageBox.Show(@"Не удалось извлечь текст из графического слоя файла", @"Распознавание текста", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// After the message, the throw sends the failure to the catch, which logs it;
					// the finally restores the cursor on every path.
					throw new Exception("Не удалось распознать текстовое содержимое файла");
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = oldCursor;
			}
		}

		private void RefreshInnerTextHandler(object sender, EventArgs e)
		{
			var oldCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			var simpleFile = (MediaRow)mediaListBindingSource.Current;
			// The extension comes from the file name, not from ContentType. For example
			// "scan.v1.docx" gives ".docx", and a name with no dot such as "scan" gives ".scan".
			string innerText = TextReader.InnerTextClass.GetInnerText(simpleFile.Stream, "." + simpleFile.FileName.Split('.').LastOrDefault());
			// The extracted text is stored and shown even when it is empty, replacing any previous
			// text. The OCR and Xpdf handlers differ here: they save only a non-empty result.
			new MediaFactory().UpdateInnerText(simpleFile.Id, innerText);
			simpleFile.InnerText = innerText;
			System.Windows.Forms.Cursor.Current = oldCursor;
			var m = new FileInfoForm(simpleFile);
			m.ShowDialog();
		}

		//Попробовать добыть текст с помощью Xpdf
		private void MenuItemXpdf_Click(object sender, EventArgs e)
		{
			var simpleFile = (MediaRow)mediaListBindingSource.Current;
			System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				string inn = new TextReader.PdfImageText(simpleFile.Stream).ReadByP2Xpdf();
				System.Windows.Forms.Cursor.Current = oldCursor;
				// Output of 10 characters or fewer is treated as a failed extraction.
				if (!string.IsNullOrEmpty(inn) && inn.Length > 10)
				{
					var mf = new MediaFactory().UpdateInnerText(simpleFile.Id, inn);
					if (mf)
					{
						simpleFile.InnerText = inn;
						var m = new FileInfoForm(simpleFile);
						m.ShowDialog();
					}
				}
				else
				{
					MessageBox.Show(@"Не удалось извлечь текст из файла.", @"Извлечение текста", MessageBoxButtons.OK, MessageBoxIcon.Information);
					throw new Exception("Не удалось извлечь текстовое содержимое файла");
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
		}

		private void MenuItemSignCryptoArm_Click(object sender, EventArgs e)
		{
		}

		//Обработка ветви контекстного меню "Удалить"
		private void RemoveSignClick(object sender, EventArgs e)
		{
			// The confirmation defaults to No, and the row deleted is whichever row is current.
			if (MessageBox.Show(@"Удалить файл электронной подписи?", @"Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
			var simpleFile = (MediaRow)mediaListBindingSource.Current;
			new MediaFactory().RemoveMedia(simpleFile.Id);
			UpdateMediaGrid();
		}

		//Формирование печатной копии по Xml документа
		private void MenuXmlPrintCopy_Click(object sender, EventArgs e)
		{
			var currMedia = mediaListBindingSource.Current as MediaRow;
			var fileNameArr = currMedia.FileName.Split('/', '\\');
			var fileName = fileNameArr.LastOrDefault();
			var oldCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// An empty auth token triggers one automatic Diadoc sign-in attempt. If the token
				// is still empty after that, the user is told and the method stops.
				if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
					DiadocInstance.CurrentApi.AutoInitDiadoc(false);
				if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
				{
					MessageBox.Show(@"Для формирования печатной копии электронного документа необходимо авторизоваться в Диадок.", @"Авторизация в Диадок", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Only XML files get a detected document type; other files pass
				// default(DocumentType) to GetPrintFile.
				DocumentType docType = default(DocumentType);
				if (currMedia.ContentType.ToLower().TrimStart('.') == "xml")
				{
					docType = ApiHelper.GetDiadocTypeFromXml(currMedia.Stream);
				}
				var oth = new DocumentCommand();
				var r = oth.GetPrintFile(currMedia.Stream, docType);
				// Item2 of the returned tuple holds the print-form bytes, and an empty array
				// counts as failure.
				if (r.Item2.Length == 0)
				{
					MessageBox.Show(@"Не удалось получить печатную форму файла.
Повторите попытку позднее.",
						@"Нет печатной формы",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}

				UpdateMediaGrid();
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = oldCursor;
			}
		}

		//Формирование печатной копии по подписанному документу
		private void MenuItemPrintCopy_Click(object sender, EventArgs e)
		{
			var toSig = mediaListBindingSource.Current as MediaRow;
			var mList = mediaListBindingSource.DataSource as MediaList;
			var fileNameArr = toSig.FileName.Split('/', '\\');
			var oldCursor = System.Windows.Forms.Cursor.Current;

			// The signature is found by content rather than by name: the first signature file in
			// mediaList that SignMatch pairs with this document is used.
			var sig = mediaList.FirstOrDefault(f => Constants.DigSignatureExtention.Contains(f.ContentType.TrimStart('.')) && SignFilesHelper.SignMatch(toSig.Stream, f.Stream));
			if (sig == null)
			{
				MessageBox.Show(@"Не найден файл подписи для указанного документа.
Формирование печатной копии остановлено.",
					@"Не найден файл подписи", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			var toSigPureName = fileNameArr.LastOrDefault();
			// A print copy already exists when any file name contains "Печатная копия " followed
			// by this file's short name. In that case the method stops so no duplicate is made.
			if (mList.Any(a => a.FileName.Contains("Печатная копия " + toSigPureName)))
			{
				MessageBox.Show(@"Печатная копия для этого файла уже существует", @"Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
					DiadocInstance.CurrentApi.AutoInitDiadoc(false);
				// If Diadoc is still not connected after the sign-in attempt, the method ends
				// without a message.
				if (DiadocInstance.CurrentApi.ConnectionBy == ConnectionMethod.None) return;
				DocumentType docType = default(DocumentType);
				var buff = new byte[] { };
				// A PDF is stamped as it is. Other files are first turned into a print form
				// through Diadoc, and XML files also get their document type detected.
				if (toSig.ContentType.ToLower().TrimStart('.') != "pdf")
				{
					{
						if (toSig.ContentType.ToLower().TrimStart('.') == "xml")
						{
							docType = ApiHelper.GetDiadocTypeFromXml(toSig.Stream);
						}
						var oth = new DocumentCommand();
						var r = oth.GetPrintFile(toSig.Stream, docType);
						buff = r.Item2;
						if (buff.Length == 0)
						{
							MessageBox.Show(@"Не удалось получить печатную форму файла.
Повторите попытку позднее.",
								@"Нет печатной формы",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							return;
						}
					}
				}
				else buff = toSig.Stream;

				// The CMS is built as detached, with the document bytes as content, and then
				// Decode loads the signature bytes. Its signers are stamped onto a new page added
				// to buff.
				var siged = new GostSignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(toSig.Stream ?? new byte[1]), true);
				siged.Decode(sig.Stream);
				BeatSignStampPdf.AddCommentsToFile_NewPage(buff, new List<GostSignedCms> { siged });
				UpdateMediaGrid();
				return;
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
				MessageBox.Show(@"Ошибка при формировании печатной копии.
" + ex.Message, @"Формирование печатной копии э-документа", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = oldCursor;
			}
		}

		//Файл и его файл подписи
		private bool IsSignedPair(MediaRow root = null)
		{
			// A caller can check a given row through root; without one, the current row is
			// checked.
			var toSig = root ?? mediaListBindingSource.Current as MediaRow;
			if (Constants.DigSignatureExtention.Contains(toSig.ContentType))
				return false; //выделенный файл - сам есть файл подписи
			var mList = mediaListBindingSource.DataSource as MediaList;
			var cArr = new[] { '/', '\\' };
			// The short name is cut at the first dot, so "act.v2.pdf" gives "act", and any
			// signature file whose name starts with "act." counts as a name match.
			var pureName = toSig.FileName.Split(cArr).LastOrDefault()?.Split('.').FirstOrDefault();
			bool isMatchNamed = mList.Any(a => a.FileName.Split(cArr).LastOrDefault().StartsWith(pureName + ".") &&
																					Constants.DigSignatureExtention.Contains(a.ContentType.TrimStart('.')));
			// When no name matches, every signature file is checked against the content with
			// SignMatch, and the loop stops at the first match.
			if (!isMatchNamed)
			{
				foreach (var mr in mList.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
				{
					if (!SignFilesHelper.SignMatch(toSig.Stream, mr.Stream)) continue;
					isMatchNamed = true;
					break;
				}
			}
			return isMatchNamed;
		}

		//Подписать
		private void MenuItemSign_Click(object sender, EventArgs e)
		{
			//проверка прав доступа
			var foundPerm = SecContext.Obj.IsGrantForGlobal(GlobalPermissions.Sign);
			if (!foundPerm)
			{
				MessageBox.Show(@"Недостаточно полномочий для выполнения данной операции.
Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
								@"Баланс-2: Архив ЭДО. Проверка полномочий",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
				return;
			}

			var toSig = mediaListBindingSource.Current as MediaRow;
			if (toSig == null) return;
			var mList = mediaListBindingSource.DataSource as MediaList;
			// Only an exact "<name>.sgn" file name blocks signing; signature files named any other
			// way are not checked here.
			if (mList.Any(a => a.FileName == toSig.FileName + ".sgn"))
			{
				MessageBox.Show(@"Файл подписи с таким именем уже существует", @"Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			var oldCursor = System.Windows.Forms.Cursor.Current;
			Cursor = Cursors.WaitCursor;
			try
			{
				byte[] toReturn = null;
				var x09 = CertificateUtils.GetSertificate();
				toReturn = SignLocal.SignByCertificate(toSig.Stream, x09);
				// An empty signature ends the method quietly, with no message and nothing stored.
				if (toReturn.Length == 0) return;
				// FileName may contain folders. For example "docs/act.pdf" becomes
				// "<temp>\docs\act.pdf.sgn", which is why the directory is created first.
				var fileName = Path.Combine(Path.GetTempPath(), toSig.FileName + ".sgn");
				var curDir = Path.GetDirectoryName(fileName);
				if (!Directory.Exists(curDir))
				{
					Directory.CreateDirectory(curDir);
				}
				// The signature is written to the temp folder and stored with the document's files
				// before the grid refresh; the file is deleted only after the refresh, and an
				// exception during the refresh leaves it behind.
				File.WriteAllBytes(fileName, toReturn);
				// The signature is stored under KiasFlowId as a non-main file with ContentType
				// ".sgn", holding the same bytes that were written to disk.
				new MediaFactory().SetScanMedia(new MediaRow { FileName = toSig.FileName + ".sgn", ContentType = ".sgn", Stream = toReturn, DocRoot = false }, KiasFlowId);
				UpdateMediaGrid();
				File.Delete(fileName);
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(@"Не удалось подписать документ.
Подробности в отчете о выполнении программы.", @"Ошибка подписания", MessageBoxButtons.OK, MessageBoxIcon.Error);
				_logger.Error(ex);
				return;
			}
			finally
			{
				Cursor = oldCursor;
			}
		}

		private void VerifSignClick(object sender, EventArgs e)
		{
			// The false argument selects the plain signature check, as opposed to the enriched
			// one.
			VerifSign(false);
		}
	}
}
