/*
 * Collects a user type and email for a new account: the model is wrapped in an EditContext, its
 * Email must be non-empty and a valid address, and OnSubmitClick hands the model to the parent
 * through OnSubmit.
 */
using System.Linq.Expressions;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.State.Features.Support.Core.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.CreateUserModal;

public partial class CreateUserForm : ComponentBase
{
	/// <summary>
	/// Maps each dropdown label to the UserType name stored in the model, so "Tax Professional"
	/// selects Agent.
	/// </summary>
	private Dictionary<int, SelectOptionValue<string, SelectOptionData>> _userOptions = new()
	{
		{ 1, new SelectOptionValue<string, SelectOptionData> { DisplayValue = "Customer", Value = UserType.Individual.ToString() } },
		{ 2, new SelectOptionValue<string, SelectOptionData> { DisplayValue = "Tax Professional", Value = UserType.Agent.ToString() } },
		{ 3, new SelectOptionValue<string, SelectOptionData> { DisplayValue = "Support", Value = UserType.Support.ToString() } }
	};

	[Parameter] public EventCallback OnCancel { get; set; }

	[Parameter] public EventCallback<FormModel> OnSubmit { get; set; }

	private void OnSubmitClick()
	{
		OnSubmit.InvokeAsync(_model);
	}
	
	#region FormLogic
	
	private FormModel _model;
	private EditContext _context;

	protected override void OnInitialized()
	{
		base.OnInitialized();

		// Preselects Individual, so the dropdown starts on "Customer".
		_model = new FormModel { SelectedUserType = UserType.Individual.ToString() };
		_context = new EditContext(_model);
	}

	public class FormModel
	{
		public string    SelectedUserType { get; set; }
		public string Email { get; set; } = string.Empty;
	}

	public class FormModelValidator : AbstractValidator<FormModel>
	{
		public FormModelValidator()
		{
			// NotEmpty is needed because EmailAddress checks only the format, and Email starts as
			// an empty string.
			RuleFor(o => o.Email).NotEmpty().EmailAddress();
		}
	}
	
	#endregion FormLogic
}
