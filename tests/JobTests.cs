using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AnyMail3.Tests
{
	public class JobTests
	{
		public JobTests()
		{
			Ui.FreshDb();
		}

		[Fact]
		public void Start_opens_in_trial_mode_with_the_licence_form_and_the_clock()
		{
			main m = Ui.Open(new main());

			Form licence = Application.OpenForms.OfType<F_license>().Single();
			Assert.Equal("pepgpmwe", Ui.Get<TextBox>(licence, "txt_id1").Text);
			Assert.False(Ui.Get<ToolStripMenuItem>(m, "ライセンス更新LToolStripMenuItem").Enabled);
			Assert.True(Ui.Until(() => Ui.Get<TextBox>(m, "txt_today").Text != ""));
		}
	}
}
