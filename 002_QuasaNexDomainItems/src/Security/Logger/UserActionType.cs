/*
 * Kinds of user actions for the security log, each with a Russian Description for display. The
 * named values run from 0 to 18, mixing concrete actions with the levels Info, Warning and
 * Critical.
 */
using System.ComponentModel;

namespace QuasaNex.Domain.Items.Security.Logger
{
	/// <summary>
	/// Тип действия пользователя
	/// </summary>
	public enum UserActionType
	{
		[Description("Вход в приложение")]
		Login = 0,

		[Description("Выход из приложения")]
		Logout = 1,

		[Description("Получение документов из Диадок")]
		DiadocDownload = 2,

		[Description("Получение документов из СБИС (Saby Docs)")]
		SbisDownload = 3,

		[Description("Загрузка документов с диска")]
		ScanLoad = 4,

		[Description("Удаление документа")]
		DeleteDocument = 5,

		[Description("Изменение документа")]
		EditDocument = 6,

		[Description("Выгрузка документа")]
		UnloadDocument = 7,

		[Description("Информация")]
		Info = 8,

		[Description("Предупреждение")]
		Warning = 9,

		[Description("Критический")]
		Critical = 10,

		[Description("Отправка в КриптоПро Архив")]
		SendToCryptoProArch = 11,

		/// <summary>
		/// Doc, declared below, shares value 12 with MarkDocumentAsArchived, so the two compare
		/// equal. ToString or Enum.GetName on 12 may return either name.
		/// </summary>
		[Description("Отметка \"как удаленный\"")]
		MarkDocumentAsArchived = 12,

		[Description("Открытие карточки документа")]
		ViewDocument = 13,

		[Description("Вход в форму администрирования прав пользователей")]
		EntryAdminForm = 14,

		[Description("Смена пользователем пароля")]
		UserPasswordIsChanged = 15,

		[Description("Редактирование прав пользователей")]
		EditUserPermission = 16,

		[Description("Блокировка пользователя")]
		BlockUser = 17,

		[Description("Разблокировка пользователя")]
		UnBlockUser = 18,

		/// <summary>The document band's mark/unmark "as removed" entries.</summary>
		[Description("Отметка \"как удаленный\"")]
		Doc = MarkDocumentAsArchived
	}
}
