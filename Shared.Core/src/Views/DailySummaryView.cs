/*
 * Builds the daily summary screen in code as a scrolling column of section headers and tiles.
 * Headers and tile labels get their text through bindings to paths under Data on the binding
 * context. Each tile's tap command is read from ViewModel once, during construction, so a command
 * replaced later is not picked up. Header and Tile are static builders that only create controls
 * and keep no state.
 */
using System.Windows.Input;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    /// <summary>
    /// The daily summary (/user/dailysummary): one tile per count of the Positive Pay, ACH Positive
    /// Pay and Return Items summaries; tapping a tile runs its command, which opens the matching
    /// review screen.
    /// </summary>
    public class DailySummaryView : BaseContentView<DailySummaryViewModel>
    {
        public DailySummaryView()
        {
            Title = "Daily Summary";

            // The column sits in a ScrollView so tiles stay reachable when they overflow the
            // screen height.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Spacing = 10,
                    Children =
                    {
                        Header("Positive Pay", "Data.PositivePaySummary.DecisionWindowClosePlaceholder"),
                        Tile("DecisionItemsTile", "Decision items", "Data.PositivePaySummary.UndecidedCountPlaceholder", ViewModel.PosPayDecisionItemsCommand),
                        Tile("IssuedItemsTile", "Issued items in review", "Data.PositivePaySummary.InReviewItemCountPlaceholder", ViewModel.PosPayIssuedItemsCommand),
                        Tile("ConfirmBatchesTile", "Batches to confirm", "Data.PositivePaySummary.PendingFileCountPlaceholder", ViewModel.PosPayConfirmBatchesCommand),
                        Tile("ReviewBatchesTile", "Batches in review", "Data.PositivePaySummary.InReviewFileCountPlaceholder", ViewModel.PosPayReviewBatchesCommand),
                        Header("ACH Positive Pay", "Data.AchPositivePaySummary.DecisionWindowClosePlaceholder"),
                        Tile("AchDecisionItemsTile", "Decision items", "Data.AchPositivePaySummary.UndecidedCountPlaceholder", ViewModel.AchPosPayDecisionItemsCommand),
                        Tile("AchPreAuthTile", null, "Data.AchPositivePaySummary.InReviewPreauthsCountPlaceholder", ViewModel.AchPosPayPreAuthFiltersCommand, "Data.AchPositivePaySummary.PreauthorizationNamePlaceholder"),
                        Header("Return Items", null),
                        Tile("ReturnItemsTile", "Return items", "Data.ReturnItemsSummary.ItemCountPlaceholder", ViewModel.ReturnItemsCommand)
                    }
                }
            };
        }

        static View Header(string title, string detailPath)
        {
            var detail = new Label { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalTextAlignment = TextAlignment.Center };
            // A null path, as for Return Items, leaves the detail label empty but still in the
            // row, so the title keeps its place on the left.
            if (detailPath != null)
                detail.SetBinding(Label.TextProperty, detailPath);

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Label { Text = title, FontAttributes = FontAttributes.Bold, Style = App.GetStyle("HeaderLabel") },
                    detail
                }
            };
        }

        /// <summary>
        /// A tappable tile showing a count and its caption; the caption is fixed text or, with
        /// titlePath, bound.
        /// </summary>
        static View Tile(string automationId, string title, string countPath, ICommand command, string titlePath = null)
        {
            // Child ids are the tile's id plus Count or Title, for example DecisionItemsTileCount
            // and DecisionItemsTileTitle.
            var count = new Label { AutomationId = automationId + "Count", FontSize = 24, FontAttributes = FontAttributes.Bold };
            // The count text comes only from this binding; until the path resolves the label shows
            // nothing.
            count.SetBinding(Label.TextProperty, countPath);

            var caption = new Label { Text = title, AutomationId = automationId + "Title" };
            // With titlePath, a bound value X shows as "X in review" and replaces the fixed title,
            // which is null for the ACH pre-authorization tile.
            if (titlePath != null)
                caption.SetBinding(Label.TextProperty, titlePath, stringFormat: "{0} in review");

            // Color.Transparent is passed as the fallback for the LightNeutralColor lookup.
            var tile = new Frame
            {
                AutomationId = automationId,
                HasShadow = false,
                Padding = new Thickness(10),
                BackgroundColor = App.GetResourceValue("LightNeutralColor", Color.Transparent),
                Content = new StackLayout { Spacing = 2, Children = { count, caption } }
            };
            // The recognizer sits on the whole frame, so tapping either the count or the caption
            // runs the same command.
            tile.GestureRecognizers.Add(new TapGestureRecognizer { Command = command });
            return tile;
        }
    }
}
