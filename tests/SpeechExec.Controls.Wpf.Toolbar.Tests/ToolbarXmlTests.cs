/*
 * Checks the toolbar layout parser: a null, empty or group-less layout yields no groups, tool
 * flags take their defaults when absent, and an unknown functionality name raises
 * ArgumentException.
 */
using System;
using System.Linq;
using SpExec.Functionality.Main.ToolbarXml;
using Xunit;

namespace SpeechExec.Controls.Wpf.Toolbar.Tests
{
	public class ToolbarXmlTests
	{
		[Theory]
		[InlineData(null)]
		[InlineData("")]
		[InlineData("<Toolbar />")]
		public void Parse_GivesNoGroupsForAnEmptyLayout(string layout)
		{
			Assert.Empty(new ToolbarXml().Parse(layout));
		}

		[Fact]
		public void Parse_ReadsTheFlagsWithTheirDefaults()
		{
			// Visible='0' is read as false, so the flag accepts a numeric form as well as "true".
			// Single() also asserts that the layout gives exactly one group.
			FunctionalityDescriptor[] tools = new ToolbarXml().Parse(
				"<Toolbar><Group Key='a'><Tool Functionality='Login' /><Tool Functionality='BuyLicense' Visible='0' AlwaysVisible='true' /></Group></Toolbar>")
				.Single().Value.ToArray();

			Assert.Equal(new[] { "Login", "BuyLicense" }, tools.Select(t => t.Functionality.ToString()));
			Assert.Equal(new[] { true, false }, tools.Select(t => t.IsVisible));
			Assert.Equal(new[] { false, true }, tools.Select(t => t.IsAlwaysVisible));
		}

		[Fact]
		public void Parse_RejectsAnUnknownFunctionality()
		{
			Assert.Throws<ArgumentException>(() => new ToolbarXml().Parse("<Toolbar><Group Key='a'><Tool Functionality='Nothing' /></Group></Toolbar>"));
		}
	}
}
