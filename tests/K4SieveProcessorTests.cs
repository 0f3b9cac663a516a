/*
 * Seeds an in-memory EF Core store with three posts and checks how K4SieveProcessor filters and
 * sorts the Posts query.
 */
using dalrimex.Sieve.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Sieve.Models;
using Xunit;

public record Post(int Id, string Title);

public class Blog : DbContext
{
    public DbSet<Post> Posts { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder options) =>
        options.UseInMemoryDatabase("blog");
}

public class K4SieveProcessorTests
{
    [Fact]
    public void AppliesFiltersAndSorts()
    {
        using var blog = new Blog();
        blog.Posts.AddRange(new Post(1, "a"), new Post(2, "b"), new Post(3, "b"));
        blog.SaveChanges();
        var posts = new K4SieveProcessor<Blog>(Options.Create(new SieveOptions()), blog)
            .Apply(new SieveModel { Filters = "Title==b", Sorts = "-Id" }, blog.Posts);
        // Title==b keeps posts 2 and 3, and -Id sorts them descending, so 3 comes first; records
        // compare by value, so fresh instances match.
        Assert.Equal([new Post(3, "b"), new Post(2, "b")], posts);
    }
}
