using System;
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.MultiTextInput;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Sentry;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Blazored.FluentValidation;
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate
{
    /// <summary>
    /// Represents the content of the modal for the affiliate program.
    /// </summary>
    public partial class AffiliateProgramModalContent
    {
        /// <summary>
        /// Represents the form model for the modal content.
        /// </summary>
        public class FormModel
        {
            /// <summary>
            /// Gets or sets a value indicating whether the first and last name are required.
            /// </summary>
            public bool RequireFullName { get; set; }

            /// <summary>
            /// Gets or sets the first name.
            /// </summary>
            public string FirstName { get; set; }

            /// <summary>
            /// Gets or sets the last name.
            /// </summary>
            public string LastName { get; set; }

            /// <summary>
            /// Gets or sets the email addresses.
            /// </summary>
            public IEnumerable<string> EmailAddresses { get; set; } = new List<string>();
        }

        /// <summary>
        /// Represents a validator for email addresses.
        /// </summary>
        public class EmailValidator : AbstractValidator<string>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="EmailValidator"/> class.
            /// </summary>
            public EmailValidator() => RuleFor(o => o)
                .EmailAddress(EmailValidationMode.Net4xRegex);
        }

        /// <summary>
        /// Represents a custom validator for the <see cref="FormModel"/> class.
        /// </summary>
        public class ModelValidator : AbstractValidator<FormModel>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ModelValidator"/> class.
            /// </summary>
            public ModelValidator()
            {
                // NotEmpty and the Any rule below both fail on an empty list, so an empty submit
                // shows two messages.
                RuleFor(o => o.EmailAddresses)
                    .NotEmpty()
                    .WithMessage("Email addresses are required");

                // A new EmailValidator is built for every address on each validation; it applies
                // the same Net4x regex used by the input.
                RuleFor(o => o.EmailAddresses)
                    .Must(o => o.All(s => new EmailValidator().Validate(s).IsValid))
                    .WithMessage("One or more email addresses are invalid");

                // Count enumerates the list; six addresses fail here, five pass.
                RuleFor(o => o.EmailAddresses)
                    .Must(o => o.Count() <= 5)
                    .WithMessage("Maximum of 5 email addresses allowed");

                RuleFor(o => o.EmailAddresses)
                    .Must(o => o.Any())
                    .WithMessage("No email addresses provided");

                RuleFor(o => o.FirstName)
                    .NotEmpty()
                    .WithMessage("First name is required")
                    .When(o => o.RequireFullName);

                RuleFor(o => o.LastName)
                    .NotEmpty()
                    .WithMessage("Last name is required")
                    .When(o => o.RequireFullName);
            }
        }
    }
}
