/*
 * Registers the data layer with the service container. FlapDbContext gets one fixed connection
 * string from configuration. AppDbContext is configured per scope: its options lambda reads the
 * companycode claim of the current request's user and writes that code into the Database setting
 * of the "db" connection string. Repositories that implement IRepository are found by an assembly
 * scan, and the rest, including the connection factory and the branch repository, are added by
 * hand.
 */
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Common;
using ZensaRo.Persistence.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;
using System.Text.RegularExpressions;
using System;

namespace ZensaRo.Persistence.Extensions
{
    public static class DependencyInjection
    {


        public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration)
        {
            // --------------------------------------------------------------
            // 1️⃣  FlapDb
            // --------------------------------------------------------------
            var flapConnectionString = configuration.GetConnectionString("FlapDb");

            // The context and its options are both scoped, and each command may run for up to 120
            // seconds.
            services.AddDbContext<FlapDbContext>(
                options => options.UseSqlServer(
                    flapConnectionString,
                    opts => opts.CommandTimeout(120)),
                ServiceLifetime.Scoped,
                ServiceLifetime.Scoped);

            // --------------------------------------------------------------
            // 2️⃣  “db” bağlantın – Company DB
            // --------------------------------------------------------------
            try
            {
                // This overload passes the service provider in, so the lambda runs whenever a
                // scope first builds the context's options and not at startup. Each request's
                // context therefore targets that request's company.
                services.AddDbContext<AppDbContext>((serviceProvider, options) =>
                {
										var httpContextAccessor = serviceProvider.GetRequiredService<IHttpContextAccessor>();
										var configuration = serviceProvider.GetRequiredService<IConfiguration>();
										var baseConnectionString = configuration.GetConnectionString("db");

										// get companycode from current http context
										var companyCode = httpContextAccessor.HttpContext?.User?.Claims
												.FirstOrDefault(claim => claim.Type == "companycode")?.Value;

										Console.WriteLine($"Using branch database: {companyCode}");

										// set database name in connection string
										var connectionString = baseConnectionString;
										// Example: base 'Server=s;Database=Flap;User Id=u' with
										// the claim ACME becomes 'Server=s;Database=ACME;User
										// Id=u'. A base string with no Database key gets
										// ';Database=ACME' appended instead.
										if (!string.IsNullOrEmpty(companyCode))
										{
												// Replace or add Database parameter
												var dbRegex = new System.Text.RegularExpressions.Regex(@"Database\s*=\s*([^;]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
												if (dbRegex.IsMatch(connectionString))
												{
														// Replace existing Database parameter
														connectionString = dbRegex.Replace(connectionString, $"Database={companyCode}");
												}
												else
												{
														// Add Database parameter to the connection string
														connectionString = connectionString + $";Database={companyCode}";
												}
										}

										// Print connection string to console without the password
										var loggedConnectionString = Regex.Replace(connectionString ?? string.Empty, @"(Password|Pwd)\s*=\s*[^;]*", "$1=*****", RegexOptions.IgnoreCase);
										// Only the logged copy is masked, so 'Pwd=abc' prints as
										// 'Pwd=*****'. The unmasked string is what goes to
										// UseSqlServer.
										Console.WriteLine($"Using connection string: {loggedConnectionString}");

										options.UseSqlServer(
												connectionString,
												sqlOptions => {
														sqlOptions.CommandTimeout(120);
														// Transient SQL errors are retried up to five times,
														// with each delay capped at ten seconds. A null
														// errorNumbersToAdd keeps only the provider's
														// default list. With this strategy, transactions the
														// caller starts must run through the execution
														// strategy, or EF Core throws.
														sqlOptions.EnableRetryOnFailure(
																maxRetryCount: 5,
																maxRetryDelay: TimeSpan.FromSeconds(10),
																errorNumbersToAdd: null);
												});
                },
                ServiceLifetime.Scoped,
                ServiceLifetime.Scoped);
            }
            catch (Exception e)
            {
                 // AddDbContext only stores the lambda, so errors raised inside it appear later,
                 // when a context is resolved, and not in this block.
                 throw;
            }

            // ----------  Otomatik repo kayıt  ----------
            services.Scan(scan => scan
                .FromAssemblyOf<AppDbContext>()
                .AddClasses(classes => classes.AssignableTo<IRepository>())
                .AsImplementedInterfaces()
                .WithScopedLifetime());

            // ----------  Diğer servisler  ----------
            services.AddScoped<IStoredProcedureRepository, StoredProcedureRepository>();
            // These repositories are registered explicitly, alongside the IRepository scan.
            services.AddScoped<IBankRepository, BankRepository>();
            services.AddScoped<ICustomerRepository, CustomerRepository>();
            services.AddScoped<IGeneralRepository, GeneralRepository>();
            services.AddScoped<IStockRepository, StockRepository>();
            services.AddScoped<IInvoiceRepository, InvoiceRepository>();
            // A single factory instance is shared by every request and by the scoped
            // BranchRepository, so any state it holds is shared too.
            services.AddSingleton<ICompanyDatabaseConnectionFactory, CompanyDatabaseConnectionFactory>();
            services.AddScoped<ICompanyDatabaseProvisioner, CompanyDatabaseProvisioner>();
            services.AddScoped<IBranchRepository, Repositories.Flap.BranchRepository>();

            return services;
        }
    }
}
