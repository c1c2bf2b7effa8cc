// Stand-in for the calendar script the page calls: displayCalendar(input, format, button, ...) lets the user pick
// a date and time and writes it into input in the format given, where dd, mm, yyyy, hh and ii stand for
// day, month, year, hour and minute ('dd/mm/yyyy hh:ii').
function displayCalendar(input, format, button) {
    if (displayCalendar.picker) displayCalendar.picker.remove();
    var picker = displayCalendar.picker = document.createElement('input');
    picker.type = 'datetime-local';
    picker.onchange = function () {
        var v = picker.value; // yyyy-mm-ddThh:ii
        input.value = format.replace('dd', v.substr(8, 2)).replace('mm', v.substr(5, 2)).replace('yyyy', v.substr(0, 4))
            .replace('hh', v.substr(11, 2)).replace('ii', v.substr(14, 2));
        picker.remove();
        displayCalendar.picker = null;
    };
    button.parentNode.insertBefore(picker, button.nextSibling);
}
