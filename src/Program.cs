/*
 * Serves Razor Pages and binds the Settings configuration section to the Settings options class.
 */
using quaroNix;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorPages();
builder.Services.Configure<Settings>(builder.Configuration.GetSection("Settings"));

var app = builder.Build();
app.MapRazorPages();
app.Run();
