/*
 * Detects conflicts between filing rules by comparing every pair of rules on shared type codes,
 * shared Knd values and whether their file-name mask sets can match a common name. RuleConflicts
 * drives the pairwise loop. RulesOverlap decides name overlap with a breadth-first search over the
 * paired subset states of two RuleAutomaton instances, and GetOverlappingMasks then lists the
 * individual mask pairs using MasksOverlap. Masks use only '*' as a wildcard and compare
 * case-insensitively, and a leading '!' marks an exclusion. Automata, search nodes and keys are
 * built fresh on every call, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuasaNex.Forms.NomenclatureForms.DocAllocation
{
	/// <summary>
	/// Holds the mask help texts and the conflict checks; RuleConflicts is the only instance
	/// member, and everything else is static.
	/// </summary>
	public class NomencRulesCheck
	{
		//	ПРАВИЛА ДЛЯ РАЗБОРА И АНАЛИЗА FileNames
		#region	FileNames

		internal static string MaskRule = "Правила:\r\n * — любое количество любых символов, включая ноль.\r\n File* — любое имя, начинающееся с File.\r\n **.txt — любое имя, заканчивающееся на .txt.\r\n File**.pdf — любое имя, начинающееся с File и заканчивающееся на .pdf.\r\n _ и ? не считаются подстановками. Это обычные символы.\r\n\nДля поиска конфликтов между правилами нужно проверять, могут ли две маски FileNames соответствовать хотя бы одному общему имени файла. Буквального совпадения строк недостаточно.\r\n\r\nНапример:\r\nМаска A\t\tМаска B\t\tКонфликт\r\nFile*\t\tFile123\t\tДа\r\nFile*\t\tOther*\t\tНет\r\n**.txt\t\tReport.txt\t\tДа\r\nFile**.pdf\t\tFile123.pdf\tДа\r\nFile**.pdf\t\tFile123.txt\tНет\r\nFile*\t\t**.pdf\t\tДа\r\n\r\n\nПоследний случай — маски пересекаются, поскольку существует имя вроде File123.pdf.";

		/// <summary>
		/// Extended help text; unlike MaskRule it documents '!' exclusions, case-insensitive
		/// matching and rules with no positive masks, which matches how RuleAutomaton behaves.
		/// </summary>
		internal static string MaskRuleExt = "## Правила задания масок наименований документов\r\n\r\n**Правила:**\r\n\r\n- `*` — любое количество любых символов, включая ноль.\r\n- `File*` — любое имя, начинающееся с `File`.\r\n- `**.txt` — любое имя, заканчивающееся на `.txt`.\r\n- `File**.pdf` — любое имя, начинающееся с `File` и заканчивающееся на `.pdf`.\r\n- `!` в начале маски — исключение. Например, `!File*.pdf` исключает имена, соответствующие этой маске.\r\n- `_` и `?` не считаются подстановками. Это обычные символы.\r\n- Сравнение выполняется без учёта регистра букв.\r\n\r\nНесколько положительных масок объединяются по принципу **ИЛИ**. Исключения применяются ко всему набору положительных масок.\r\n\r\nЕсли положительные маски отсутствуют, правило распространяется на любые имена файлов, кроме соответствующих маскам-исключениям.\r\n\r\n**Поиск конфликтов между правилами**\r\n\r\nДля поиска конфликтов необходимо проверять, могут ли два правила `FileNames` соответствовать хотя бы одному общему имени файла. Буквального совпадения строк масок недостаточно.\r\n\r\nПри проверке учитываются все положительные маски и исключения обоих правил. Конфликт существует, если найдётся хотя бы одно непустое имя файла, удовлетворяющее одновременно обоим правилам.\r\n\r\n**Примеры пересечения масок:**\r\n\r\nПримеры пересечения масок\r\nПравило A\tПравило B\tПересечение\r\n\r\nFile*\t\tFile123\t\tДа\r\nFile*\t\tOther*\t\tНет\r\n*.txt\t\tReport.txt\t\tДа\r\nFile**.pdf\t\tFile123.pdf\tДа\r\nFile**.pdf\t\tFile123.txt\tНет\r\nFile*,!File*.pdf\tFile123.pdf\tНет\r\nFile*,!File*.pdf\tFile123.txt\tДа\r\nFile**.pdf\t\tFile123.txt\tНет\r\nFile*\t\t**.pdf\t\tДа\r\n\r\nПоследний случай — маски пересекаются, поскольку существует имя вроде `File123.pdf`.\r\n\r\nМаска с ! задаёт исключение. Она исключает из правила все имена, соответствующие указанному шаблону.\r\n\r\n**Важно:** совпадение отдельных масок, включая отрицательные, само по себе не означает конфликт. Окончательное решение принимается с учётом совокупности всех условий двух правил.";
		#endregion

		/// <summary>
		/// Returns one FilingRuleConflict per unordered pair of conflicting rules, in input order,
		/// copying each pair's Key values into Key1 and Key2. Fewer than two rules yield an empty
		/// list. For n rules it runs n(n-1)/2 comparisons; for example, 4 rules give 6 pairs.
		/// </summary>
		public List<FilingRuleConflict> RuleConflicts(List<KeyValuePair<int, Domain.Items.Nomenclature.FilingRuleObject>> rules)
		{
			//	Формируем итоговый результат
			List<FilingRuleConflict> result = new List<FilingRuleConflict>();

			for (int i = 0; i < rules.Count; i++)
			{
				// Starting at i + 1 visits each pair once and never compares a rule with itself.
				for (int j = i + 1; j < rules.Count; j++)
				{
					var rule1 = rules[i];
					var rule2 = rules[j];

					// Shared type codes; a non-empty intersection on its own is enough to mark the
					// pair as conflicting.
					int[] commonTypes = rule1.Value.Types
						.Intersect(rule2.Value.Types)
						.Distinct()
						.ToArray();

					string[] commonKnd = rule1.Value.Knd
						.Intersect(rule2.Value.Knd)
						.Distinct()
						.ToArray();

					bool filesAreCompatible =
						RulesOverlap(rule1.Value.FileNames, rule2.Value.FileNames);

					// A pair conflicts when any one of the three criteria holds, not only when all
					// of them do.
					bool conflict =
						commonTypes.Any() ||
						commonKnd.Any() ||
						filesAreCompatible;

					if (conflict)
					{
						// Mask pairs are listed only when the whole rule sets overlap; otherwise
						// FileNames stays empty even if individual masks would match.
						List<(string Mask1, string Mask2)> overlappingMasks =
							filesAreCompatible
							? GetOverlappingMasks(rule1.Value.FileNames, rule2.Value.FileNames)
							: new List<(string, string)>();

						result.Add(new FilingRuleConflict
						{
							Key1 = rule1.Key,
							Key2 = rule2.Key,
							Types = commonTypes,
							Knds = commonKnd,
							FileNames = overlappingMasks
						});
					}
				}
			}

			return result;
		}

		#region Методы проверки пересечения масок

		public static bool MasksOverlap(string a, string b)
		{
			// Null on either side means no overlap, while two empty strings do overlap because
			// (0,0) is already the end of both.
			if (a == null || b == null) return false;

			// Each queued item is a pair of offsets, i into a and j into b; reaching the end of
			// both means some name is matched by both masks.
			Queue<Tuple<int, int>> q = new Queue<Tuple<int, int>>();
			HashSet<Tuple<int, int>> seen = new HashSet<Tuple<int, int>>();

			q.Enqueue(Tuple.Create(0, 0));

			while (q.Count > 0)
			{
				Tuple<int, int> cur = q.Dequeue();
				int i = cur.Item1;
				int j = cur.Item2;

				// Pairs are deduplicated when dequeued, so at most (a.Length+1)*(b.Length+1)
				// states are visited and the loop terminates.
				if (!seen.Add(cur))
					continue;

				if (i == a.Length && j == b.Length)
					return true;

				bool aStar = i < a.Length && a[i] == '*';
				bool bStar = j < b.Length && b[j] == '*';

				// A star may match nothing, so its offset is skipped without consuming anything
				// from the other mask.
				if (aStar)
					q.Enqueue(Tuple.Create(i + 1, j));
				if (bStar)
					q.Enqueue(Tuple.Create(i, j + 1));

				// When both sides are stars, only the skips above apply. Otherwise a star absorbs
				// one character of the other mask and stays in place, or two literals advance
				// together if they are equal ignoring case. Example, "F*" against "*x": b's star
				// takes 'F' to reach (1,0), both stars are skipped to (1,1), a's star takes 'x' to
				// reach (1,2), and skipping it gives (2,2), so "Fx" is a common name.
				if (i < a.Length && j < b.Length && !(aStar && bStar))
				{
					if (aStar)
					{
						q.Enqueue(Tuple.Create(i, j + 1));
					}
					else if (bStar)
					{
						q.Enqueue(Tuple.Create(i + 1, j));
					}
					else if (char.ToUpperInvariant(a[i]) == char.ToUpperInvariant(b[j]))
					{
						q.Enqueue(Tuple.Create(i + 1, j + 1));
					}
				}
			}

			return false;
		}
		#endregion

		#region Методы проверки пересечения правил

		/// <summary>
		/// Decides whether some non-empty file name satisfies both whole rules, with positive masks
		/// and exclusions included. Each node pairs the two automata's states after reading the
		/// same characters. Every alphabet character is tried from each node, and the search stops
		/// at the first node where both rules accept. It terminates because there are finitely many
		/// state pairs and repeated ones are pruned.
		/// </summary>
		public static bool RulesOverlap(IEnumerable<string> masksA, IEnumerable<string> masksB)
		{
			RuleAutomaton automatonA = new RuleAutomaton(masksA);
			RuleAutomaton automatonB = new RuleAutomaton(masksB);

			// Any character absent from all patterns behaves the same in every pattern, so a
			// single extra representative covers them all.
			List<char> alphabet = GetAlphabet(automatonA.Patterns, automatonB.Patterns);
			HashSet<MaskPosition> initialA = automatonA.InitialState();
			HashSet<MaskPosition> initialB = automatonB.InitialState();

			Queue<SearchNode> queue = new Queue<SearchNode>();
			HashSet<string> visited = new HashSet<string>();
			// Consumed is false only for the start node, so the empty name is never reported. With
			// no usable masks on either side, the first step already accepts, because such a rule
			// admits every name.
			queue.Enqueue(new SearchNode(initialA, initialB, false));

			while (queue.Count > 0)
			{
				SearchNode node = queue.Dequeue();
				string key = BuildKey(node);
				// Nodes are deduplicated by a string key, since HashSet<MaskPosition> has no value
				// equality of its own.
				if (!visited.Add(key))
					continue;

				if (node.Consumed &&
					automatonA.IsAccepting(node.StateA) &&
					automatonB.IsAccepting(node.StateB))
				{
					return true;
				}

				foreach (char c in alphabet)
				{
					HashSet<MaskPosition> nextA = automatonA.Move(node.StateA, c);
					HashSet<MaskPosition> nextB = automatonB.Move(node.StateB, c);
					queue.Enqueue(new SearchNode(nextA, nextB, true));
				}
			}

			return false;
		}

		/// <summary>
		/// Collects the upper-cased pattern characters plus one code point absent from them, found
		/// by counting up from '\0'. Example: patterns "A*" and "*B" give A, B and '\0'.
		/// </summary>
		private static List<char> GetAlphabet(string[] patternsA, string[] patternsB)
		{
			HashSet<char> set = new HashSet<char>();
			foreach (string pattern in patternsA.Concat(patternsB))
			{
				for (int i = 0; i < pattern.Length; i++)
				{
					char c = pattern[i];
					if (c != '*')
					{
						set.Add(char.ToUpperInvariant(c));
					}
				}
			}

			char unusedLetter = '\0';
			while (set.Contains(char.ToUpperInvariant(unusedLetter)))
			{
				unusedLetter++;
			}
			set.Add(char.ToUpperInvariant(unusedLetter));

			return set.ToList();
		}

		/// <summary>
		/// Including Consumed keeps the start node distinct from a later node that holds the same
		/// positions.
		/// </summary>
		private static string BuildKey(SearchNode node)
		{
			return node.Consumed + "|" + StateKey(node.StateA) + "|" + StateKey(node.StateB);
		}

		/// <summary>
		/// Sorting by pattern and then position makes equal sets produce equal strings regardless
		/// of HashSet order; for example, {(1,0),(0,2)} becomes "0:2;1:0".
		/// </summary>
		private static string StateKey(HashSet<MaskPosition> state)
		{
			return string.Join(";", state
				.OrderBy(x => x.Pattern)
				.ThenBy(x => x.Position)
				.Select(x => x.Pattern + ":" + x.Position));
		}

		/// <summary>
		/// One automaton position: an index into RuleAutomaton.Patterns and an offset into that
		/// pattern, where an offset equal to the pattern length means the pattern is fully matched.
		/// </summary>
		private readonly struct MaskPosition : IEquatable<MaskPosition>
		{
			public int Pattern { get; }
			public int Position { get; }

			public MaskPosition(int pattern, int position)
			{
				Pattern = pattern;
				Position = position;
			}

			/// <summary>
			/// Value equality lets a HashSet treat the same pattern and offset as a single
			/// position.
			/// </summary>
			public bool Equals(MaskPosition other) =>
				Pattern == other.Pattern && Position == other.Position;

			public override bool Equals(object obj) =>
				obj is MaskPosition other && Equals(other);

			public override int GetHashCode() =>
				unchecked((Pattern * 397) ^ Position);
		}

		/// <summary>
		/// Runs all masks of one rule in parallel. Positive masks fill Patterns[0..PositiveCount)
		/// and the exclusions, stripped of '!', follow them, so an index alone tells which kind a
		/// position belongs to.
		/// </summary>
		private sealed class RuleAutomaton
		{
			private readonly int PositiveCount;
			public string[] Patterns { get; }

			public RuleAutomaton(IEnumerable<string> masks)
			{
				List<string> positive = new List<string>();
				List<string> negative = new List<string>();
				foreach (string mask in masks ?? Enumerable.Empty<string>())
				{
					// Null and empty masks are ignored, and a null sequence counts as having no
					// masks.
					if (string.IsNullOrEmpty(mask))
						continue;

					if (mask.StartsWith("!"))
					{
						negative.Add(mask.Substring(1));
					}
					else
					{
						positive.Add(mask);
					}
				}

				// Order matters here: IsAccepting treats every index at or past PositiveCount as
				// an exclusion.
				PositiveCount = positive.Count;
				Patterns = positive.Concat(negative).ToArray();
			}

			public HashSet<MaskPosition> InitialState()
			{
				HashSet<MaskPosition> state = new HashSet<MaskPosition>();
				for (int pattern = 0; pattern < Patterns.Length; pattern++)
				{
					state.Add(new MaskPosition(pattern, 0));
				}

				return Closure(state);
			}

			/// <summary>
			/// Advances every position by one character: finished patterns drop out, a star stays
			/// put to absorb c, and a literal advances only on a case-insensitive match. Stars
			/// reached this way are then skipped by Closure.
			/// </summary>
			public HashSet<MaskPosition> Move(HashSet<MaskPosition> state, char c)
			{
				HashSet<MaskPosition> next = new HashSet<MaskPosition>();

				foreach (MaskPosition item in state)
				{
					string pattern = Patterns[item.Pattern];
					int position = item.Position;

					if (position >= pattern.Length)
						continue;

					char patternChar = pattern[position];
					if (patternChar == '*')
					{
						next.Add(item);
					}
					else if (char.ToUpperInvariant(patternChar) == char.ToUpperInvariant(c))
					{
						next.Add(new MaskPosition(item.Pattern, position + 1));
					}
				}

				return Closure(next);
			}

			/// <summary>
			/// Because a star can match nothing, the position after it is added too, repeating
			/// through runs of stars; for example, offset 1 in "a**b" adds offsets 2 and 3.
			/// </summary>
			private HashSet<MaskPosition> Closure(HashSet<MaskPosition> state)
			{
				HashSet<MaskPosition> result = new HashSet<MaskPosition>(state);
				Queue<MaskPosition> queue = new Queue<MaskPosition>(state);

				while (queue.Count > 0)
				{
					MaskPosition current = queue.Dequeue();
					string pattern = Patterns[current.Pattern];

					if (current.Position < pattern.Length && pattern[current.Position] == '*')
					{
						MaskPosition next = new MaskPosition(current.Pattern, current.Position + 1);
						if (result.Add(next))
						{
							queue.Enqueue(next);
						}
					}
				}

				return result;
			}

			/// <summary>
			/// Rejects the name read so far if any exclusion is fully matched. Otherwise it accepts
			/// when some positive mask is fully matched, or when the rule has no positive masks.
			/// </summary>
			public bool IsAccepting(HashSet<MaskPosition> state)
			{
				bool positiveMatched = PositiveCount == 0;

				foreach (MaskPosition item in state)
				{
					string pattern = Patterns[item.Pattern];
					if (item.Position == pattern.Length)
					{
						if (item.Pattern >= PositiveCount)
							return false;

						positiveMatched = true;
					}
				}

				return positiveMatched;
			}
		}

		/// <summary>
		/// Search node for RulesOverlap that holds both rules' states after the same input.
		/// </summary>
		private sealed class SearchNode
		{
			public HashSet<MaskPosition> StateA { get; }
			public HashSet<MaskPosition> StateB { get; }
			public bool Consumed { get; }
			public SearchNode(HashSet<MaskPosition> a, HashSet<MaskPosition> b, bool consumed)
			{
				StateA = a;
				StateB = b;
				Consumed = consumed;
			}
		}

		/// <summary>
		/// Lists pairs of original masks, with '!' kept, whose patterns can match a common name
		/// when compared one against one after '!' is stripped. This ignores how exclusions combine
		/// within a rule. Distinct drops repeated pairs that come from duplicate masks.
		/// </summary>
		private static List<(string Mask1, string Mask2)> GetOverlappingMasks(
			IEnumerable<string> masksA,
			IEnumerable<string> masksB)
		{
			string[] a = (masksA ?? Enumerable.Empty<string>()).Where(x => !string.IsNullOrEmpty(x)).ToArray();
			string[] b = (masksB ?? Enumerable.Empty<string>()).Where(x => !string.IsNullOrEmpty(x)).ToArray();

			List<(string Mask1, string Mask2)> result = new List<(string, string)>();

			foreach (var maskA in a)
			{
				foreach (var maskB in b)
				{
					string maskAClean = maskA.StartsWith("!") ? maskA.Substring(1) : maskA;
					string maskBClean = maskB.StartsWith("!") ? maskB.Substring(1) : maskB;

					if (MasksOverlap(maskAClean, maskBClean))
					{
						result.Add((maskA, maskB));
					}
				}
			}

			return result.Distinct().ToList();
		}
		#endregion
	}

	
	/// <summary>
	/// Result for one conflicting pair: the two rule keys, the shared types, the shared Knd values
	/// and the overlapping mask pairs; every collection defaults to empty rather than null.
	/// </summary>
	public class FilingRuleConflict
	{
		public int Key1 { get; set; }
		public int Key2 { get; set; }
		public int[] Types { get; set; } = Array.Empty<int>();
		public string[] Knds { get; set; } = Array.Empty<string>();
		public List<(string Mask1, string Mask2)> FileNames { get; set; } =
			new List<(string, string)>();
	}

}
