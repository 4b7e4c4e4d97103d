/*
 * Keeps two in-memory caches in front of database factories. Sbis subject rows are keyed by inn
 * plus kpp and filled one key at a time. Diadoc packet lists are keyed by org, count, year and
 * quarter and loaded all at once.
 */
using NLog;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RalleRo.Services
{
	internal class DbCacheService : IDbCacheService
	{
		internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

		private ConcurrentDictionary<string, SbisSubjectRow> _sbisSubjects;
		private ConcurrentDictionary<string, List<DiadocPacketInfo>> _diadocPackets;

		public DbCacheService()
		{
			_sbisSubjects = new ConcurrentDictionary<string, SbisSubjectRow>();
			_diadocPackets = new ConcurrentDictionary<string, List<DiadocPacketInfo>>();
		}

		public SbisSubjectRow GetSbisSubject(string inn, string kpp)
		{
			SbisSubjectRow result = null;

			if (_sbisSubjects.TryGetValue(inn + kpp, out var subject))
			{
				result = subject;
			}
			else
			{
				var factory = new Data.Factories.Sbis.SbisSubjectFactory();
				var v = factory.GetSbisSubject(inn, kpp);
				// Only found rows are cached, so a lookup that returns null queries the factory
				// again next time.
				if (v != null && _sbisSubjects.TryAdd(inn + kpp, v)) result = v;
			}

			return result;
		}

		public void RefreshSbisSubjects()
		{
			// Clearing only drops entries; each inn and kpp pair is fetched again on its next
			// request.
			_sbisSubjects.Clear();
		}

		public void ClearSbisCache()
		{
			RefreshSbisSubjects();
		}

		public List<DiadocPacketInfo> GetListDiadocPacketsId(int orgId, int countId, int year, int quarter)
		{
			// The whole packet map is loaded on first use and again after a clear. If the factory
			// returns an empty map, every call loads it again.
			if (_diadocPackets.IsEmpty) LoadDiadocPacketInfo();
			// The ids are joined with "_", as TreeViewFactory.GetAllDiadocPacketsId builds the keys,
			// so e.g. orgId 1, countId 23 and orgId 12, countId 3 keep apart.
			var key = orgId.ToString() + "_" + countId.ToString() + "_" + year.ToString() + "_" + quarter.ToString();
			// Returns null when no entry matches; for example, orgId 5, countId 7 and quarter 3
			// look up "5_7_" + year + "_3".
			if (_diadocPackets.TryGetValue(key, out var val))
			{
				return val;
			}
			return null;
		}

		private void LoadDiadocPacketInfo()
		{
			// Replaces the dictionary object instead of filling the existing one.
			_diadocPackets = Data.Factories.TreeView.TreeViewFactory.GetAllDiadocPacketsId();
		}

		public void ClearDiadocPacketCache()
		{
			_diadocPackets.Clear();
		}

		public void ClearAllCache()
		{
			_sbisSubjects.Clear();
			_diadocPackets.Clear();
		}
	}
}
