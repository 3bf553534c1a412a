/*
 * Data layer rules: what a stored procedure call hands to SqlClient, the company database chosen
 * from the companycode claim, database-name checks, and quick failure without a SQL Server.
 */
using System.Data;
using System.Diagnostics;
using System.Security.Claims;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using ZensaRo.Persistence.Common;
using ZensaRo.Persistence.Extensions;

namespace ZensaRo.Tests;

public class PersistenceTests
{
    private const string Server = "Server=127.0.0.1,1;User Id=sa;Password=x;TrustServerCertificate=True;Connect Timeout=1";

    private static IServiceProvider Services(string db, string? companyCode)
    {
        var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["ConnectionStrings:db"] = db,
            ["ConnectionStrings:FlapDb"] = Server + ";Database=FLAP",
        }).Build();
        var services = new ServiceCollection().AddSingleton<IConfiguration>(config).AddHttpContextAccessor()
            .AddSingleton<IPublisher>(sp => new Mediator(sp));
        services.AddInfrastructure(config);
        var provider = services.BuildServiceProvider();
        var claims = companyCode == null ? new Claim[0] : new[] { new Claim("companycode", companyCode) };
        provider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims, "test")) };
        return provider.CreateScope().ServiceProvider;
    }

    [Theory]
    [InlineData(Server + ";Database=ZensaRo", "ACME", "ACME")]
    [InlineData(Server + ";database = ZensaRo", "ACME", "ACME")]
    [InlineData(Server, "ACME", "ACME")]
    [InlineData(Server + ";Database=ZensaRo", null, "ZensaRo")]
    public void Company_database_comes_from_the_companycode_claim(string db, string? companyCode, string expected)
    {
        var context = Services(db, companyCode).GetRequiredService<AppDbContext>();
        var connection = new SqlConnectionStringBuilder(context.Database.GetConnectionString());
        Assert.Equal((expected, "127.0.0.1,1"), (connection.InitialCatalog, connection.DataSource));
    }

    [Fact]
    public void Builder_names_parameters_and_repository_turns_them_into_sql_parameters()
    {
        var command = new StoredProcedureCommandBuilder("p_Test")
            .WithParameters(new { Id = 5, Name = (string?)null })
            .WithParameter("@Kod", "A")
            .WithParameters(new Dictionary<string, object> { ["Tutar"] = ParamHelpers.DecimalNumber(1.5m, 18, 2) })
            .WithOutputParameter("Sonuc", SqlDbType.NVarChar)
            .WithInputOutputParameter("Sayac", null, SqlDbType.Int)
            .WithTimeout(7)
            .Build();

        Assert.Equal(new[] { "@Id", "@Name", "@Kod", "@Tutar" }, command.InputParameters.Keys);
        Assert.Equal(DBNull.Value, command.InputParameters["@Name"]);
        Assert.Equal(7, command.TimeoutSeconds);

        var p = StoredProcedureRepository.ToSqlParameters(command).ToDictionary(x => x.ParameterName);
        Assert.Equal(5, p["@Id"].Value);
        Assert.Equal(DbType.Decimal, p["@Tutar"].DbType);
        Assert.Equal((ParameterDirection.Output, -1), (p["@Sonuc"].Direction, p["@Sonuc"].Size));
        Assert.Equal((ParameterDirection.InputOutput, (object)DBNull.Value), (p["@Sayac"].Direction, p["@Sayac"].Value));
    }

    [Theory]
    [InlineData("Db_01", true)]
    [InlineData("_acme", true)]
    [InlineData("1Db", false)]
    [InlineData("Db-01", false)]
    [InlineData("a];DROP DATABASE x;--", false)]
    [InlineData("", false)]
    public void SqlIdentifier_accepts_only_plain_names(string name, bool ok)
    {
        if (ok) Assert.Equal(name, SqlIdentifier.EnsureSafeDatabaseName(name));
        else Assert.Throws<ArgumentException>(() => SqlIdentifier.EnsureSafeDatabaseName(name));
    }

    [Fact]
    public async Task Without_sql_server_procedures_fail_quickly_with_their_own_error()
    {
        var services = Services(Server + ";Database=ZensaRo", "ACME");
        Assert.NotNull(services.GetRequiredService<AppDbContext>().Model);
        var repository = services.GetRequiredService<IStoredProcedureRepository>();
        var watch = Stopwatch.StartNew();

        var result = await repository.ExecuteQueryAsync<int>("p_Test", new { Id = 1 });
        await Assert.ThrowsAnyAsync<Exception>(() => repository.ExecuteInTransactionAsync(_ => Task.FromResult(1)));

        Assert.False(result.IsSuccess);
        Assert.NotEmpty(result.ErrorMessage);
        Assert.False(repository.HasActiveTransaction);
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), watch.Elapsed.ToString());
    }
}
