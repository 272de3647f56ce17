/*
 * Contract for a string-keyed text table: add, remove, check and look up keys (optionally with
 * arguments), and write the table to a stream writer.
 */
using System.Collections.Generic;
using System.IO;

public interface ILanguagePack
{
    Dictionary<string, string> languages { get; }

    bool Add(string key, string value);

    void Remove(string key);

    string Get(string key);

    string Get(string key, params object[] args);

    void Write(StreamWriter sw);

    bool Has(string key);
}
