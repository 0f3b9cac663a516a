// Stand-in for the Sieve package, not served here: filters "Name==value", sorts "Name" or "-Name".
using System.Linq;
using System.Linq.Dynamic.Core;
using Microsoft.Extensions.Options;
using Sieve.Models;

namespace Sieve.Services;

public interface ISieveCustomSortMethods { }
public interface ISieveCustomFilterMethods { }

public interface ISieveProcessor<TFilterTerm, TSortTerm>
{
    IQueryable<TEntity> Apply<TEntity>(SieveModel<TFilterTerm, TSortTerm> model, IQueryable<TEntity> source);
}

public interface ISieveProcessor : ISieveProcessor<FilterTerm, SortTerm> { }

public abstract class SieveProcessor<TFilterTerm, TSortTerm>(
    IOptions<SieveOptions> options,
    ISieveCustomSortMethods customSortMethods,
    ISieveCustomFilterMethods customFilterMethods)
{
    protected abstract string GetSieveProperty<TEntity>(string name);

    /// <summary>
    /// Unlike Sieve, this stub takes only == filters, never pages, and ignores the options and
    /// custom methods.
    /// </summary>
    public IQueryable<TEntity> Apply<TEntity>(SieveModel<TFilterTerm, TSortTerm> model, IQueryable<TEntity> source)
    {
        foreach (var filter in model.Filters?.Split(',') ?? [])
        {
            var parts = filter.Split("==");
            source = source.Where(GetSieveProperty<TEntity>(parts[0]) + " == @0", parts[1]);
        }
        if (model.Sorts != null)
        {
            source = source.OrderBy(string.Join(",", model.Sorts.Split(',').Select(s =>
                GetSieveProperty<TEntity>(s.TrimStart('-')) + (s[0] == '-' ? " desc" : ""))));
        }
        return source;
    }
}
