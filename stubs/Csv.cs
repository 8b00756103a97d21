// Stand-in for the CSV reader (LumenWorks.Framework.IO.Csv): reads records one at a time, by field
// number; the parsing itself is done by the CsvHelper package.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv {

	public class CsvReader : IDisposable {
		readonly CsvParser _parser;
		readonly bool _hasHeaders;
		string[] _headers;
		string[] _record;

		public CsvReader(TextReader reader, bool hasHeaders) : this(reader, hasHeaders, ',') {}

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter) {
			CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture) {
				HasHeaderRecord = hasHeaders,
				Delimiter = delimiter.ToString(),
				TrimOptions = TrimOptions.Trim,
				BadDataFound = null,
				MissingFieldFound = null,
			};
			_parser = new CsvParser(reader, config);
			_hasHeaders = hasHeaders;
		}

		/// <summary>The header names (read with the first record when there are headers).</summary>
		public string[] GetFieldHeaders() {
			ReadHeaders();
			return _headers ?? new string[0];
		}

		/// <summary>Moves to the next record; false at the end.</summary>
		public bool ReadNextRecord() {
			ReadHeaders();
			if(!_parser.Read()) { _record = null; return false; }
			_record = _parser.Record;
			return true;
		}

		public string this[int field] {
			get {
				if(_record == null) throw new InvalidOperationException("CsvReader: no current record");
				return field < _record.Length ? _record[field] : "";
			}
		}

		void ReadHeaders() {
			if(!_hasHeaders || _headers != null) return;
			_headers = _parser.Read() ? _parser.Record : new string[0];
		}

		public void Dispose() { _parser.Dispose(); }
	}
}
