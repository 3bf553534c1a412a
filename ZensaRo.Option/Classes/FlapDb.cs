/*
 * A connection to the Flap (system) database from Settings.Instance.SysDbSettings, for Dapper.
 * Dapper opens and closes it per call; disposing releases it.
 */
using System;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Option.Classes;

public sealed class FlapDb : IDisposable
{
    public SqlConnection Connection { get; } = new(Settings.Instance.SysDbSettings.ConnectionString);

    public void Dispose() => Connection.Dispose();
}
