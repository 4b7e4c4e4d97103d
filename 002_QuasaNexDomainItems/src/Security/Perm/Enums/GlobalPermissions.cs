using System;

namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Глобальные действия/права
	/// </summary>
	[Flags]
	public enum GlobalPermissions
	{
		/// <summary>
		/// One bit per right. For example, DiadocRecieve | DiadocSend = 12.
		/// </summary>
		None = 0,

		/// <summary>
		/// Добавлять/удалять организации
		/// </summary>
		AddDelOrg = 1,

		/// <summary>
		/// Добавлять/удалять профили
		/// </summary>
		AddDelProfile = 2,

		/// <summary>
		/// Получать документы из Диадок
		/// </summary>
		DiadocRecieve = 4,

		/// <summary>
		/// Отправлять документы в Диадок
		/// </summary>
		DiadocSend = 8,

		/// <summary>
		/// Получать документы из СБИС (Saby Docs)
		/// </summary>
		SbisReceive = 16,

		/// <summary>
		/// Отправлять документы в СБИС (Saby Docs)
		/// </summary>
		SbisSend = 32,

		/// <summary>
		/// Импортировать документы
		/// </summary>
		ScanLoad = 64,

		/// <summary>
		/// Подписывать документы
		/// </summary>
		Sign = 128,

		/// <summary>
		/// Работает с номенклатурой
		/// </summary>
		NomenclatureWorks = 256,

		/// <summary>
		/// Работает с КриптоПро Архив
		/// </summary>
		/// <remarks>
		///  Стадии обогащения - запуск/останов/удаление/очистка
		///  Стадии архивирования - выбор/отправка архивом
		///  Настройка очереди обогащения файлов
		/// </remarks>
		CryptoProArchive = 512,
		
		/// <summary>
		/// Просмотр папки "Критические" (Загрузка документов с диска)
		/// </summary>
		ViewCriticalFolder = 1024,

		/// <summary>
		/// Добавление документа в номенклатуру
		/// </summary>
		AppendDocToNomenclature = 2048,

		/// <summary>
		/// Администрирование системы (фоновые задачи, задания по обработке документов, мониторинг Диадок)
		/// </summary>
		IsAdminSys = 4096,

		/// <summary>
		/// Получение документов учёта из СБИС (Saby Docs)
		/// </summary>
		IsAddDocumentAccountingNote = 8192,

		/// <summary>
		/// Загрузка документов из нескольких папок на диске
		/// </summary>
		IsTaxExportFof = 16384,

		/// <summary>
		/// Администрирование разделов номенклатуры дел
		/// </summary>
		IsAdminValueNomenclature = 32768,

		/// <summary>
		/// Оператор ЭДО (добавление документов в раздел номенклатуры из буфера обмена)
		/// </summary>
		IsEdoOperator = 65536,

		/// <summary>
		/// Администратор ЭДО (документы томов номенклатуры дел)
		/// </summary>
		IsEdoAdmin = 131072,

		/// <summary>
		/// Все глобальные действия/права
		/// </summary>
		All = AddDelOrg | AddDelProfile | DiadocRecieve | DiadocSend | SbisReceive | SbisSend | ScanLoad | Sign
	}

}
