/*
 * Builds the floor plan page for a web view. The plan image is fetched as base64 from the floor
 * plan service and inlined as a PNG data URI, next to image-map markup read from local settings.
 * jQuery is loaded relative to the file helper's base URL. When StandNumber is non-empty, an
 * onload script finds the map area for that stand, drops a marker on its centre and zooms and
 * scrolls towards it. StandNumber has to be set before InitViewModel runs, since it is only read
 * while the HTML is composed. After initialisation a floor plan visit is tracked when the device
 * is online.
 */
using System.Text;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using RenreLia.Infrastructure.Helpers;
using Plugin.Connectivity;
using Xamarin.Forms;
using RenreLia.Model.Tracking;

namespace RenreLia.ViewModel.FloorPlan
{
    public class FloorPlanViewModel : BaseViewModel
    {
        private readonly IConfigurationService _configurationService;
        private readonly IFileHelper _fileHelper;
        private readonly IFloorPlanService _floorPlanService;
        private readonly ITrackingService _trackingService;

        /// <summary>
        /// Bindings see a new value only through the notification raised at the end of
        /// InitViewModel, because this setter raises none.
        /// </summary>
        public WebViewSource FloorPlan { get; set; }

        public string Base64ToDisplay { get; set; }

        public bool AfterInit { get; set; }

        /// <summary>
        /// The empty default leaves the stand marker script out of the page entirely, and null does
        /// the same.
        /// </summary>
        public string StandNumber { get; set; } = string.Empty;

        public FloorPlanViewModel(
            IConfigurationService configurationService,
            IFileHelper fileHelper,
            IFloorPlanService floorPlanService,
            ITrackingService trackingService,
            ISessionManager sessionManager)
            : base(configurationService, sessionManager, true, true)
        {
            _configurationService = configurationService;
            _fileHelper = fileHelper;
            _floorPlanService = floorPlanService;
            _trackingService = trackingService;
        }

        protected override async Task InitViewModel()
        {
            // The image is fetched first so it can be embedded in the HTML below. AfterInit is set
            // here, but bindings only learn of it from the notification at the end.
            Base64ToDisplay = await _floorPlanService.GetImageBase64();
            AfterInit = true;

            // Inserted verbatim inside the container div after the image. The onload script looks
            // for area elements whose href ends in '/' plus the stand number, and reads their
            // coords as left,top,right,bottom.
            string floorPlanMapping = await _configurationService.GetLocalSettingValue<string>(ESettingType.FloorPlanMapping);

            // Doubled braces in this interpolated verbatim string come out as single braces in the
            // CSS and JavaScript, and doubled quotes as one quote. The marker is a 50px square
            // with its bottom centre on the point: for coords 100,200,160,240 the centre is
            // (130,220), giving top 170 and left 105. Zoom is window width over six stand widths,
            // times 0.3, so 1080/360*0.3 = 0.9. The page scrolls to two widths left and two
            // heights above the corner, here (-20,120). getUrlParameter returns a query value,
            // true for a bare key, or undefined.
            FloorPlan = new HtmlWebViewSource()
            {
                BaseUrl = _fileHelper.BaseUrl,
                Html = $@"<html>
				               <head>
				                   <meta id='Viewport' name='viewport' content='width=device-width, initial-scale=0.1'>
				                   <script type='text/javascript' src='FloorPlan\jquery.js'></script>
				               </head>
				               <body>
				                   <div id='container'>
				                       <img id='test1' style='margin:0% 0% 0% 0%' src='data:image/png;base64,{Base64ToDisplay}' border='0' usemap='#image-map' alt='' />

				{floorPlanMapping}

				                   </div>
				               <style>
				                   #container {{
				                       position: relative;
				                   }}
				                   .cityMarker {{
				                       height: 50px;
				                       width: 50px;
				                       background: url('data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAYAAACqaXHeAAALtUlEQVRYR+WbfYxU1RnGn3M+585c5mt2Z2dmP5BSYEGt7IKKbwW0NU1N2pR+qWJaLKVpYk1LbfsH1v8oTaqNAQ0ZUhV2YZf2+wMQ7FZBwJYWZHUFpIAUkI+FXZZ9nZ32Zcqd2bl365l79+6dKyvA+ocx92bm7v3xe97nec+5w3A5h+RyFmHngHGEmV1m9tGZPWvfKCaEogGI/+KOLxDGmuW5MfBoCLw5DFblhzWaBkZScBJZ2IkMjPEMjEQaeiIFdSiBdN8gDMOAqqkwTePRuaPHlxYDQtEAxH/8/E8I5dUhz40TJ97YBOmGRjBy/x8cRTfhjKRgX07CGc/AHkrCGk3BGEsDIy9ACH1DUFUNqq7CsixHy9J9Xxne9Gh98PdSBiCb8W/OUkKBw54bmpx0YwOkGxrByP0BOLoJZyQF+3ISzngG9lASZjwNPZGCOpRAum8QhmFAVVWYpvHo3NHjS4sBoWgA4j/5wEd44zO8qhJ8ZggHLAdOUoUzmhGxb8XTQDwNeyzjgnpqhIwQvoagq+7cTmkqAEs3np7/4abHSgJA73OL75cl6ZHA9Bj4pEmQbmgEI/cH4OgmnJEU7MtJOONZ2ENJWKMpmPE09EQK6lAC6b5BGIYBVVVhmsajc0ePLy0GhKIBiP9iwRe8vv71QEUIPjMEA5YDJ6nCGc2I2LfiaSCehj2WgT6eFkMAIOHxcaiJJLK6DssyIUkyOPiy+SNb1pY0gN67Fz/kCwTWeauq4KuuBo2GwHwKQDnAtuHoFuy0DpZWYad5KfoAakCMTBZqOpsDkcwgm0nD0AxoJhchFIClGU/P/3DTL0sSQM9ti+ZIXsV6T20NfNXVQFMTmE8BKAfYNhzdgp3WwdIq7DQvRR9ADYiRyUJNZ3MgkhlkM2kYmgHN5CKEArB04+n5H276ZUkC6Llt0RzJq1jvra2FX0YAjP1GjkAAmM5s2CyHAikohAAwiwKQVSkAWZIc8UQiwR/rFi9icthwEPtu9Q8//jNCeXXIy2zeDHHuXNB4HMwwiszngKYC8A1ydF/bksoniGCgDqZpIZ3JgkhmkM2kYWgGNJOLEApAz+599JsnPi9JAGcW/+A5RWa3e71ADiAKkmiIcSCIghAKQNYJgHMAKwFwBSBJkiOeSCT4413r1v2gGBCqvnt/g1dV30QiATjwBMBTHX4wgCvASBMMVAGMMZjZbH8Ow6f3g9kGDCMLLZ1GJpOBpulIp9OwbTt37/j1linFgFA0AInf16/kCwTWeauq4KuuBo2GwHwKQDnAtuHoFuy0DpZWYad5KfoAakCMTBZqOpsDkcwgm0nD0AxoJhchFIClGU/P/3DTL0sSQM9ti+ZIXsV6T20NfNXVQFMTmE8BKAfYNhzdgp3WwdIq7DQvQR9ADYiRyUJNZ3MgkhlkM2kYmgHN5CKEArB04+n5H276ZUkC6Llt0RzJq1jvra2FX0YAjP1GjkAAmM5s2CyHAikohAAwiwKQVSkAWZIc8UQiwR/rFi9icthwEPtu9Q8//jNCeXXIy2zeDHHuXNB4HMwwiszngKYC8A1ydF/bksoniGCgDqZpIZ3JgkhmkM2kYWgGNJOLEApAz+599JsnPi9JAGcW/+A5RWa3e71ADiAKkmiIcSCIghAKQNYJgHMAKwFwBSBJkiOeSCT4413r1v2gGBCqvnt/g1dV30QiATjwBMBTHX4wgCvASBMMVAGMMZjZbH8Ow6f3g9kGDCMLLZ1GJpOBpulIp9OwbTt37/j1linFgFA0AInf16/kCwTWeauq4KuuBo2GwHwKQDnAtuHoFuy0DpZWYad5KfoAakCMTBZqOpsDkcwgm0nD0AxoJhchFIClGU/P/3DTL0sSQM9ti+ZIXsV6T20NfNXVQFMTmE8BKAfYNhzdgp3WwdIq7DQvQR9ADYiRyUJNZ3MgkhlkM2kYmgHN5CKEArB04+n5H276ZUkC6Llt0RzJq1jvra2FX0YAjP1GjkAAmM5s2CyHAikohAAwiwKQVSkAWZIc8UQiwR/rFi9icthwEPtu9Q8//jNCeXXIy2zeDHHuXNB4HMwwiszngKYC8A1ydF/bksoniGCgDqZpIZ3JgkhmkM2kYWgGNJOLEApAz+599JsnPi9JAGcW/+A5RWa3e71ADiAKkmiIcSCIghAKQNYJgHMAKwFwBSBJkiOeSCT4413r1v2gGBCqvnt/g1dV30QiATjwBMBTHX4wgCvASBMMVAGMMZjZbH8Ow6f3g9kGDCMLLZ1GJpOBpulIp9OwbTt37/j1linFgFA0AIlEJAAAAAElFTkSuQmCC');
				                       position: absolute;
				                       background-repeat:no-repeat;
				                       background-size: cover;
				                       opacity: 1.0;
				                       -moz-opacity: 1.0;
				                       -webkit-opacity: 1.0;
				                   }}
				               </style>
				               <script>
				                   function drawPoint(point)
				                   {{
				                       div=$('<div />')
				                       div.attr('class', 'cityMarker')
				                       div.css('top', point.y - 50)
				                       div.css('left', point.x - 25)
				                       $('#container').append(div)
				                   }}

				                   var getUrlParameter = function getUrlParameter(sParam)
				                   {{
				                       var sPageURL = decodeURIComponent(window.location.search.substring(1)),
				                       sURLVariables = sPageURL.split('&'),
				                       sParameterName,
				                       i;

				                       for (i = 0; i < sURLVariables.length; i++)
				                       {{
				                           sParameterName = sURLVariables[i].split('=');

				                           if (sParameterName[0] === sParam)
				                           {{
				                               return sParameterName[1] === undefined ? true : sParameterName[1];
				                           }}
				                       }}
				                   }};

				            {(!string.IsNullOrEmpty(StandNumber) ? $@"
				            window.onload = function() {{
                var coords = $(""area[href$='/{EscapeForSelectorLiteral(StandNumber)}']"").attr('coords');
				                var standCoords = coords.split(',');
								var standWidth = parseInt(standCoords[2]) - parseInt(standCoords[0]);
								var standHeight = parseInt(standCoords[3]) - parseInt(standCoords[1]);

								drawPoint({{x:parseInt(standCoords[0]) + standWidth / 2, y:parseInt(standCoords[1]) + standHeight / 2}});
	
								var areaWidth = (Math.abs(parseInt(standCoords[2]) - parseInt(standCoords[0])))*6;
								var zoom = (window.innerWidth / areaWidth) * 0.3;
								$('#Viewport').attr('content', 'initial-scale='+zoom);
								window.scrollTo(parseInt(standCoords[0]) - Math.abs(standWidth * 2), parseInt(standCoords[1]) - Math.abs(standHeight * 2));
							}};" : string.Empty)}
					        </script>
					            </body>
					            </html>"
            };

            // Raised only after every property has been assigned, because these auto-properties
            // notify nothing on their own.
            OnPropertyChanged(nameof(AfterInit));
            OnPropertyChanged(nameof(FloorPlan));
            OnPropertyChanged(nameof(Base64ToDisplay));
        }

        /// <summary>
        /// Turns a stand number into a CSS escape that survives two layers of quoting. Letters and
        /// digits pass through, and any other char becomes two backslashes, its hex code and a
        /// space. The JavaScript string literal halves the backslashes, leaving a CSS escape such
        /// as \2d for '-'. So 'A-1' selects the literal text A-1, and quotes or brackets cannot end
        /// the selector.
        /// </summary>
        private static string EscapeForSelectorLiteral(string value)
        {
            var sb = new StringBuilder();
            foreach (char c in value)
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
                {
                    sb.Append(c);
                }
                else
                {
                    // The trailing space ends the hex escape, so a digit that follows, as in '-1',
                    // is not read as part of the code.
                    sb.Append("\\\\").Append(((int)c).ToString("x")).Append(' ');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The tracking call runs only when connectivity reports a connection, so offline visits
        /// are not recorded.
        /// </summary>
        protected override async Task AfterInitViewModel()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.Floorplan);
            }
        }
    }
}
