/*
 * Sieve processor whose lookup of property names goes through an Entity Framework Core model. The
 * generic class at the bottom holds the DbContext and overrides that lookup. The two classes above
 * it only fix the model and term type arguments and forward every constructor to it, so all three
 * share the lookup. The constructor overloads cover each combination of optional custom sort and
 * filter methods.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Sieve.Models;
using Sieve.Services;

namespace dalrimex.Sieve.Services;

/// <summary>
/// Binds the stock SieveModel, FilterTerm and SortTerm types, so this class can serve as a plain
/// ISieveProcessor.
/// </summary>
public class K4SieveProcessor<TDbContext>
    : K4SieveProcessor<SieveModel, FilterTerm, SortTerm, TDbContext>,
        ISieveProcessor
    where TDbContext : DbContext
{
    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext)
        : base(options, dbContext)
    {
    }

    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomSortMethods customSortMethods)
        : base(options, dbContext, customSortMethods)
    {
    }

    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomFilterMethods customFilterMethods)
        : base(options, dbContext, customFilterMethods)
    {
    }

    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomSortMethods customSortMethods,
        ISieveCustomFilterMethods customFilterMethods)
        : base(options, dbContext, customSortMethods, customFilterMethods)
    {
    }
}

/// <summary>
/// Keeps the term types the caller chooses and fixes the model to a SieveModel built from those
/// same types.
/// </summary>
public class K4SieveProcessor<TFilterTerm, TSortTerm, TDbContext>
    : K4SieveProcessor<SieveModel<TFilterTerm, TSortTerm>, TFilterTerm, TSortTerm, TDbContext>,
        ISieveProcessor<TFilterTerm, TSortTerm>
    where TFilterTerm : IFilterTerm, new()
    where TSortTerm : ISortTerm, new()
    where TDbContext : DbContext
{
    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext)
        : base(options, dbContext)
    {
    }

    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomSortMethods customSortMethods)
        : base(options, dbContext, customSortMethods)
    {
    }

    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomFilterMethods customFilterMethods)
        : base(options, dbContext, customFilterMethods)
    {
    }

    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomSortMethods customSortMethods,
        ISieveCustomFilterMethods customFilterMethods)
        : base(options, dbContext, customSortMethods, customFilterMethods)
    {
    }
}

public class K4SieveProcessor<TSieveModel, TFilterTerm, TSortTerm, TDbContext>(
    IOptions<SieveOptions> options,
    TDbContext dbContext,
    ISieveCustomSortMethods customSortMethods = null,
    ISieveCustomFilterMethods customFilterMethods = null)
    : SieveProcessor<TFilterTerm, TSortTerm>(options, customSortMethods, customFilterMethods)
    where TDbContext : DbContext
{
    /// <summary>
    /// Lets filter methods be passed without sort methods. The primary constructor lists sort
    /// methods first, so this overload forwards null for them; the filter-only constructors of both
    /// derived classes go through it.
    /// </summary>
    public K4SieveProcessor(
        IOptions<SieveOptions> options,
        TDbContext dbContext,
        ISieveCustomFilterMethods customFilterMethods)
        : this(options, dbContext, null, customFilterMethods)
    {
    }

    /// <summary>
    /// Looks up TEntity in the context's model, then the named property on it. The result is null
    /// when the entity isn't mapped in this context or has no property by that name. Otherwise it
    /// is the property name as the model records it.
    /// </summary>
    protected override string GetSieveProperty<TEntity>(string name) =>
        dbContext.Model.FindEntityType(typeof(TEntity))?.FindProperty(name)?.Name;
}
