/*
 * Tells the user they cannot afford a purchase and offers two ways to get more coins. The shop is
 * always offered. A rewarded video is offered only if one is available when the screen opens.
 * Choosing either option starts it and then closes this screen.
 */
namespace Assets.Scripts.Views
{
    using ViewComponents;

    public class OutOfCoinsController : BaseViewController<OutOfCoinsView>
    {
        const string BODY_WITH_ADVERT =
            "The club finances are running low. We cannot afford to purchase this product.\n\nWe could invest more in the club via the shop or by watching an advert";

        const string BODY_WITHOUT_ADVERT =
            "The club finances are running low. We cannot afford to purchase this product.\n\nWe could invest more in the club via the shop.";

        public OutOfCoinsController()
        {
            // Availability is checked once. The body text and the video button's visibility both
            // follow this single result, so they always agree.
            var isRewardAdvert = VideoRewardView.IsRewardAdvertAvailable();
            View.body.text = isRewardAdvert ? BODY_WITH_ADVERT : BODY_WITHOUT_ADVERT;

            View.close.onClick.AddListener(Close);

            View.video.gameObject.SetActive(isRewardAdvert);
            View.video.onClick.AddListener(() => {
                // The video is tagged with the label "out-of-coins". This screen closes right
                // after ShowVideo is called.
                var controller = new VideoRewardController("out-of-coins");
                controller.ShowVideo();
                Close();
            });
            View.shop.onClick.AddListener(() => {
                // The controller is not stored, so building it is the whole action. The shop opens
                // at its IAP section before this screen closes.
                var controller = new ShopViewController(ShopViewController.Destination.IAP);
                Close();
            });
        }

        protected override string ViewResourcePath{
            get { return "OutOfCoinsView"; }
        }
    }
}
