using System;

using CMS.Helpers;

namespace CMS.EmailEngine
{
    /// <summary>
    /// Type of email template.
    /// </summary>
    [Obsolete("The enum has been replaced by string constants for extensibility reasons. See individual enum members for information regarding proper string constant replacements.")]
    public enum EmailTemplateTypeEnum
    {
        /// <summary>
        /// General email template.
        /// </summary>
        [Obsolete("Use EmailModule.GENERAL_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("general")]
        General = 0,

        /// <summary>
        /// Automation email template.
        /// </summary>
        [EnumStringRepresentation("automation")]
        [Obsolete("Use AutomationModule.AUTOMATION_EMAIL_TEMPLATE_TYPE_NAME")]
        Automation = 1,

        /// <summary>
        /// Blogs email template.
        /// </summary>
        [EnumStringRepresentation("blog")]
        [Obsolete("Use BlogsModule.BLOG_EMAIL_TEMPLATE_TYPE_NAME")]
        Blog = 2,

        /// <summary>
        /// Blog subscription email template.
        /// </summary>
        [EnumStringRepresentation("blogsubscription")]
#pragma warning disable BH1014 // Obsolete method
        [Obsolete("Use BlogModule.blogsubscription")]
#pragma warning restore BH1014 // Obsolete method
        BlogSubscription = 3,

        /// <summary>
        /// Message boards email template.
        /// </summary>
        [EnumStringRepresentation("boards")]
        [Obsolete("Use MessageBoardModule.BOARDS_EMAIL_TEMPLATE_TYPE_NAME")]
        Boards = 4,

        /// <summary>
        /// Message board subscription email template.
        /// </summary>
        [EnumStringRepresentation("boardssubscription")]
#pragma warning disable BH1014 // Obsolete method
        [Obsolete("Use MessageBoardModule.BOARD_SUBSCRIPTION_EMAIL_TEMPLATE_TYPE_NAME")]
#pragma warning restore BH1014 // Obsolete method
        BoardsSubscription = 5,

        /// <summary>
        /// Booking event email template.
        /// </summary>
        [EnumStringRepresentation("bookingevent")]
        [Obsolete("Use EventManagerModule.BOOKING_EVENT_EMAIL_TEMPLATE_TYPE_NAME")]
        BookingEvent = 6,

        /// <summary>
        /// Ecommerce email template.
        /// </summary>
        [EnumStringRepresentation("ecommerce")]
        [Obsolete("Use ECommerceModule.ECOMMERCE_EMAIL_TEMPLATE_TYPE_NAME")]
        Ecommerce = 7,

        /// <summary>
        /// Ecommerce eProduct expiration email template.
        /// </summary>
        [Obsolete("Use ECommerceModule.ECOMMERCE_EPRODUCT_EXPIRATION_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("ecommerceeproductexpiration")]
        EcommerceEproductExpiration = 8,

        /// <summary>
        /// Forum post email template.
        /// </summary>
        [Obsolete("Use ForumsModule.FORUM_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("forum")]
        Forum = 9,

        /// <summary>
        /// Forum subscription email template.
        /// </summary>
        [Obsolete("Use ForumsModule.FORUM_SUBSCRIPTION_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("forumsubscribtion")]
        ForumSubscribtion = 10,

        /// <summary>
        /// Friends email template.
        /// </summary>
        [Obsolete("Use CommunityModule.FRIENDS_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("friends")]
        Friends = 11,

        /// <summary>
        /// Group member email template.
        /// </summary>
        [Obsolete("Use CommunityModule.GROUP_MEMBER_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("groupmember")]
        GroupMember = 12,

        /// <summary>
        /// Group invitation email template.
        /// </summary>
        [Obsolete("Use CommunityModule.GROUP_INVITATION_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("groupinvitation")]
        GroupInvitation = 13,

        /// <summary>
        /// Group member invitation email template.
        /// </summary>
        [EnumStringRepresentation("groupmemberinvitation")]
        [Obsolete("Use CommunityModule.GROUP_MEMBER_INVITATION_EMAIL_TEMPLATE_TYPE_NAME")]
        GroupMemberInvitation = 14,

        /// <summary>
        /// User password email template.
        /// </summary>
        [Obsolete("Use MembershipModule.PASSWORD_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("password")]
        Password = 15,

        /// <summary>
        /// Messaging email template.
        /// </summary>
        [EnumStringRepresentation("messaging")]
        [Obsolete("Use MessagingModule.MESSAGING_EMAIL_TEMPLATE_TYPE_NAME")]
        Messaging = 16,

        /// <summary>
        /// Registration email template.
        /// </summary>
        [Obsolete("Use MembershipModule.REGISTRATION_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("registration")]
        Registration = 17,

        /// <summary>
        /// Registration approval email template.
        /// </summary>
        [Obsolete("Use MembershipModule.REGISTRATION_APPROVAL_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("registrationapproval")]
        RegistrationApproval = 18,

        /// <summary>
        /// Membership registration email template.
        /// </summary>
        [EnumStringRepresentation("membershipregistration")]
        [Obsolete("Use MembershipModule.MEMBERSHIP_REGISTRATION_EMAIL_TEMPLATE_TYPE_NAME")]
        MembershipRegistration = 19,

        /// <summary>
        /// Membership expiration email template.
        /// </summary>
        [EnumStringRepresentation("membershipexpiration")]
        [Obsolete("Use MembershipModule.MEMBERSHIP_EXPIRATION_EMAIL_TEMPLATE_TYPE_NAME")]
        MembershipExpiration = 20,

        /// <summary>
        /// Membership change password email template.
        /// </summary>
        [EnumStringRepresentation("membershipchangepassword")]
        [Obsolete("Use MembershipModule.MEMBERSHIP_CHANGE_PASSWORD_EMAIL_TEMPLATE_TYPE_NAME")]
        MembershipChangePassword = 21,

        /// <summary>
        /// Membership unlock account email template.
        /// </summary>
        [Obsolete("Use MembershipModule.MEMBERSHIP_UNLOCK_ACCOUNT_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("membershipunlockaccount")]
        MembershipUnlockAccount = 22,

        /// <summary>
        /// Forgotten password email template.
        /// </summary>
        [EnumStringRepresentation("forgottenpassword")]
        [Obsolete("Use MembershipModule.FORGOTTEN_PASSWORD_EMAIL_TEMPLATE_TYPE_NAME")]
        ForgottenPassword = 23,

        /// <summary>
        /// Newsletter email template.
        /// </summary>
        [Obsolete("Use NewsletterModule.NEWSLETTER_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("newsletter")]
        Newsletter = 24,

        /// <summary>
        /// Workflow email template.
        /// </summary>
        [EnumStringRepresentation("workflow")]
        [Obsolete("Use WorkflowModule.WORKFLOW_EMAIL_TEMPLATE_TYPE_NAME")]
        WorkflowEmail = 25,

        /// <summary>
        /// Scoring email template.
        /// </summary>
        [Obsolete("Use OnlineMarketingModule.SCORING_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("scoring")]
        Scoring = 26,

        /// <summary>
        /// Translation services email template.
        /// </summary>
        [Obsolete("Use TranslationServicesModule.TRANSLATION_SERVICES_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("translationservices")]
        TranslationServices = 27,

        /// <summary>
        /// Reporting email template.
        /// </summary>
        [Obsolete("Use ReportingModule.REPORTING_EMAIL_TEMPLATE_TYPE_NAME")]
        [EnumStringRepresentation("reporting")]
        Reporting = 28,
    }
}
