/*
 * Models a file queued for sending, with its document, counterparty and send state, plus related
 * enums and a bindable list. Only AgentId, AgentInn, Status, StatusName and IsChecked raise
 * PropertyChanged, through OnPropertyChanged; the other properties change silently. Setting Status
 * rebuilds StatusName via GetStatus. IsChecked depends on AgentId, so AgentId must be set first.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using DiadocSenderThree.Transfer;

namespace DiadocSenderThree.FileProccecing
{
	public class FileToSend : INotifyPropertyChanged
	{
		private string fileFullName;
		private string agentId;
		private string agentInn;

		public FileToSend()
		{
			NeedRecipientSignature = false;
		}

		/// <summary>
		/// Имя файла с относительным путем
		/// </summary>
		public string FileName
		{
			get;
			set;
		}

		/// <summary>
		/// Полное имя файла
		/// </summary>
		public string FileFullName
		{
			get { return fileFullName; }
			set { fileFullName = value; }
		}

		/// <summary>
		/// Папка, в которой лежит Файл
		/// </summary>
		public string Directory
		{
			get;
			set;
		}

		/// <summary>
		/// Title (№ Номер) Документа
		/// </summary>
		public string DocumentTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Название организации
		/// </summary>
		public string AgentShortName
		{
			get;
			set;
		}

		public string AgentId
		{
			get
			{
				return agentId;
			}
			set
			{
				agentId = value;
				OnPropertyChanged();
			}
		}

		public string AgentBoxId
		{
			get;
			set;
		}

		public string AgentInn
		{
			get
			{
				return agentInn;
			}
			set
			{
				agentInn = value;



				var packet = Packet;
				Packet = packet;
				OnPropertyChanged();
			}
		}

		private SendStatus _status;
		public SendStatus Status
		{
			get
			{
				return _status;
			}

			set
			{
				_status = value;
				// StatusName is refreshed only here, so it stays null until Status is first
				// assigned, even though _status starts at Ready.
				StatusName = GetStatus(value);
				OnPropertyChanged();
				// The setter of StatusName does not notify, so its change is announced here.
				OnPropertyChanged(nameof(StatusName));
			}
		}

		public string StatusName
		{
			get;
			set;
		}

		private bool isChecked;

		public bool IsChecked
		{
			get
			{
				return isChecked;
			}

			set
			{
				// With a null or empty agentId, a true value is stored as false. A later AgentId
				// assignment does not revisit isChecked.
				if (string.IsNullOrEmpty(agentId))
				{
					isChecked = false;
				}
				else
				{
					isChecked = value;
				}

				// The notice is raised even when the requested value was overridden, so bindings
				// reread false.
				OnPropertyChanged();
			}
		}

		// нужна Электронная подпись получателя
		public bool NeedRecipientSignature
		{
			get;
			set;
		}

		/// <summary>
		/// Наличие нестыковок INN
		/// </summary>
		public string Warnings
		{
			get;
			set;
		}

		/// <summary>
		/// Признак пакета
		/// </summary>
		public int Packet
		{
			get;
			set;
		}

		/// <summary>
		/// Со старим zip-ом
		/// </summary>
		public string ParentZip
		{
			get;
			set;
		}

		/// <summary>
		/// КНД
		/// </summary>
		public string Knd
		{
			get;
			set;
		}

		/// <summary>
		/// Функция
		/// </summary>
		public string Function
		{
			get;
			set;
		}

		private string[] IxsabexNonPacketInn
		{
			get;
		}

		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// A value outside the six SendStatus members, such as (SendStatus)6, yields an empty
		/// string.
		/// </summary>
		private string GetStatus(SendStatus status)
		{
			var res = string.Empty;
			switch(status)
			{
				case SendStatus.Ready:
					{
						res = "Готов к отправке";
					}
					break;

				case SendStatus.Sended:
					{
						res = "Отправлен";
					}
					break;

				case SendStatus.Failed:
					{
						res = "Неудача при отправке";
					}
					break;

				case SendStatus.Nobody:
					{
						res = "Не определен Контрагент";
					}
					break;
				case SendStatus.SomeRecievers:
					{
						res = "Несколько Контрагентов";
					}
					break;

				case SendStatus.OldFormat:					
					{
						res = "Устаревший формат";
					}
					break;
			}

			return res;
		}
		/// <summary>
		/// CallerMemberName supplies the calling property's name, which is why Status passes
		/// nameof(StatusName) explicitly. With no subscribers, nothing is raised.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName]string propertyName =  null)
		{
			PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propertyName));
		}
	}



	public enum SendStatus
	{
		Ready = 0,
		Sended = 1,
		Failed = 2,
		Nobody = 3,
		SomeRecievers = 4,
		OldFormat = 5
	}

	public enum Origin
	{
		Folder = 0,
		File = 1,
		Text = 2
	}

	public enum KindXmlDoc
	{
		Formalize = 0,
		Custom = 1,
		NonFormilize = 2,
		NonXml = 3
	}

	/// <summary>
	/// BindingList relays PropertyChanged from INotifyPropertyChanged items as ItemChanged list
	/// events, so bound views refresh when a notifying property changes.
	/// </summary>
	public class FileSendList : BindingList<FileToSend>
	{
	}

	public enum ModeTransfer
	{
		FromFolderMode = 0,		
		ChoiceMode = 1
	}
}
